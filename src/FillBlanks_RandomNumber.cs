using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks which boxes Fill the Blank leaves empty. Like Learning_Random_Number, each index of the
/// word is handed out once before the pool refills, so the blanks of one word are all different.
/// </summary>
public class FillBlanks_RandomNumber : MonoBehaviour
{
	List<int> randomList_blanks;

	public void Start_Randomnumber()
	{
		randomList_blanks = new List<int>();
		int maxNum = Gameplay.instance.img_temp_string.Length;
		for (int i = 0; i < maxNum; i++)
		{
			randomList_blanks.Add(i);
		}
	}

	public int FillBlanksRandomNumber()
	{
		if (randomList_blanks.Count == 0)
		{
			Start_Randomnumber();
		}
		int index = Random.Range(0, randomList_blanks.Count);
		int random_number = randomList_blanks[index];
		randomList_blanks.RemoveAt(index);
		return random_number;
	}
}

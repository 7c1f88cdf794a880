/*
 * Draws indices into Gameplay.img_temp_string without repeats until every index has been used,
 * then refills the pool. Start_Randomnumber must run first to create and fill the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Learning_Random_Number : MonoBehaviour {

	List<int> randomList_learning;
	int random_number;
	int maxNum = 25;
	public void Start_Randomnumber()
	{
		randomList_learning = new List<int>();		
		maxNum = transform.FindChild("Gameplay").gameObject.GetComponent<Gameplay>().img_temp_string.Length;
		
		for(int i=0;i<maxNum;i++)
		{
			randomList_learning.Add(i);
		}
	}

	public int Learning_Randomnumber()
	{
		maxNum = Gameplay.instance.img_temp_string.Length;
		
		random_number = Random.Range(0, maxNum);
		// Rerolls until the draw is still in the pool. For example, with pool {2, 4} and length 5,
		// draws of 0, 1 or 3 are rejected.
		while (!randomList_learning.Contains(random_number))
		{
			random_number = Random.Range(0, maxNum);
		}		
		
		for(int i=0;i<randomList_learning.Count;i++)
		{
			if(randomList_learning[i]==random_number)
			{
				randomList_learning.Remove(randomList_learning[i]);
			}
		}
		if(randomList_learning.Count==0)
		{
			for(int i=0;i<maxNum;i++)
			{
				randomList_learning.Add(i);
			}
		}
		return random_number;
	}
}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The progress bar toward the parade, which starts after five completed words. The visuals are
/// the child "Bar" and its filled Image "Bar/Fill"; this object itself stays active, because
/// Gameplay starts ResetBar on it by name.
/// </summary>
public class BarFilling : MonoBehaviour
{
	public static BarFilling instance;
	GameObject Bar;
	Image Fill;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		Bar = transform.FindChild("Bar").gameObject;
		Fill = transform.FindChild("Bar/Fill").GetComponent<Image>();
	}

	public void ShowBar()
	{
		Bar.SetActive(true);
	}

	public void HideBar()
	{
		Bar.SetActive(false);
	}

	/// <summary>
	/// score is the number of words completed since the last parade, so 5 fills the bar.
	/// </summary>
	public void ScoreBarFill(int score)
	{
		Fill.fillAmount = score / 5f;
	}

	/// <summary>
	/// Empties the bar over about half a second.
	/// </summary>
	IEnumerator ResetBar()
	{
		while (Fill.fillAmount > 0f)
		{
			Fill.fillAmount = Fill.fillAmount - Time.deltaTime * 2f;
			if (Fill.fillAmount < 0f)
			{
				Fill.fillAmount = 0f;
			}
			yield return null;
		}
	}
}

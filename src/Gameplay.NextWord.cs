/*
 * Rebuilds the letter puzzle for the next word and handles closing the game screen. NextFunction
 * checks which mode panel is active (Tracing first, then Learning, then FillTheBlank) and first
 * destroys the letter boxes, picture and letter tiles left by the previous word. It then reads
 * that mode's saved score from the settings document to choose a word id, and builds one box and
 * one tile per letter before starting the image animation coroutine. The fields box,
 * learning_abcd, img_temp and img_temp_string carry over between calls, which is why each rebuild
 * starts with teardown. IsCloseButtonPressed resets celebration state and starts the bird, leaves
 * and close sequences.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using System.Xml.Linq;
public partial class Gameplay : MonoBehaviour
{
	/// <summary>
	/// Only the first active panel in the else-if chain is rebuilt; if none of the three is active,
	/// only the reset steps before the branches run.
	/// </summary>
	void NextFunction ()
	{
		ishelpinable = false;
		uptime = Time.time;
		Delay_pointingWord.Instance.uptime = Time.time;
		// The LetterBox animator is switched off and its scale reset before rebuilding, so a scale
		// left by a half-played animation does not carry over to the new boxes.
		LetterBox.transform.GetComponent<Animator> ().enabled = false;
		LetterBox.transform.localScale = Vector3.one;
		if (Tracing.activeSelf) {
			// Palette of four colour names shared by this word's tiles; each colour handed out is
			// removed at the end of the tile loop, so the first tiles get distinct colours.
			List<string> learning_randomcolor = new List<string> ();
			learning_randomcolor.Add ("Pink");
			learning_randomcolor.Add ("Yellow");
			learning_randomcolor.Add ("Green");
			learning_randomcolor.Add ("Purple");
			GameObject LettersPanelItem = Tracing.transform.FindChild ("LettersPanel").gameObject;
			// Only the Tracing branch moves the tile panel, to y = -750, keeping its x and z; its
			// image is also reset to opaque white.
			LettersPanelItem.transform.localPosition = new Vector3 (LettersPanelItem.transform.localPosition.x, -750, LettersPanelItem.transform.localPosition.z);
			LettersPanelItem.transform.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			// After the celebration, the boxes are built under this mode panel's own
			// LetterBackGround; before it, under the shared background's water parent.
			if (IsCelebrationCompleted) {
				LetterBox = transform.FindChild ("Tracing/LetterBackGround/LetterBox").gameObject;
			} else {
				LetterBox = transform.FindChild ("Background/WaterParent/LetterBackGround/LetterBox").gameObject;
			}
			LetterBox.transform.GetComponent<HorizontalLayoutGroup> ().spacing = -19f;
			uptime = Time.time;
			Delay_pointingWord.Instance.uptime = Time.time;
			// This loop uses the previous word's length, so it must run before img_temp_string is
			// replaced further down.
			for (int i = 0; i < img_temp_string.Length; i++) {
				if (box [i] != null) {
					Destroy (box [i].gameObject);
				}
			}
			if (img_temp != null) {
				Destroy (img_temp.gameObject);
				img_temp = null;
			}
			GameObject learning_panel_items = Tracing.transform.FindChild ("LettersPanel/Panel").gameObject;
			// Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
			// while this loop runs and still gives the old tile count.
			for (int i = 0; i < learning_panel_items.transform.childCount; i++) {
				Destroy (learning_abcd [i]);
			}
			// The saved score selects the word and wraps at 62. For example, score 65 gives id 3
			// and score 124 gives id 0; int.Parse throws if the value is not an integer.
			if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element ("Score").Element ("Montessori").Attribute ("value").Value == "0") {
				SelectedLetterNumber = 0;
			} else {
				SelectedLetterNumber = int.Parse (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element ("Score").Element ("Montessori").Attribute ("value").Value);
				if (SelectedLetterNumber % 62 == 0) {
					SelectedLetterNumber = 0;
				} else {
					SelectedLetterNumber = SelectedLetterNumber % 62;
				}
			}
			// Descendants matches ImgData elements at any depth; the first one whose id equals the
			// number supplies the word through its name attribute.
			XElement wordNode = xdoc_imgdata_tracing.Descendants ("ImgData").Where (entry => entry.Attribute ("id").Value == SelectedLetterNumber.ToString ()).FirstOrDefault ();
			img_temp_string = wordNode.Attribute ("name").Value;
			// The capital style upper-cases the whole word; the sprite path below lowercases it
			// again, so the same picture loads in either style.
			if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element ("Setting").Element ("LetterStyle").Attribute ("value").Value == "capital") {
				img_temp_string = img_temp_string.ToUpper ();
			}
			// The picture copy starts inactive, is placed under the CharacterImage child of
			// LetterBox's parent, and is sized to its sprite.
			img_temp = Instantiate (img);
			img_temp.gameObject.SetActive (false);
			img_temp.transform.SetParent (LetterBox.transform.parent.FindChild ("CharacterImage"), false);
			img_temp.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("images/" + img_temp_string.ToLower ());
			img_temp.GetComponent<Image> ().SetNativeSize ();
			// Start_Randomnumber must run before the loop, because each tile draws its letter
			// index from Learning_Randomnumber.
			canvas.GetComponent<Learning_Random_Number> ().Start_Randomnumber ();
			// Box prefab by index: 0 gets FirstLetter; the last index gets LastOddLetter when even
			// and LastEvenLetter when odd; middle odd indices get EvenLetter and middle even ones
			// get OddLetter. A four-letter word gives First, Even, Odd, LastEven, and a one-letter
			// word gets FirstLetter.
			for (int i = 0; i < img_temp_string.Length; i++) {
				if (i == 0) {
					box [i] = Instantiate (FirstLetter);
				} else if (i == img_temp_string.Length - 1) {
					if (i % 2 == 0) {
						box [i] = Instantiate (LastOddLetter);
					} else {
						box [i] = Instantiate (LastEvenLetter);
					}
				} else if (i % 2 != 0) {
					box [i] = Instantiate (EvenLetter);
				} else if (i % 2 == 0) {
					box [i] = Instantiate (OddLetter);
				}
				// The name carries the index, for example btn_box_2 for the third letter.
				box [i].gameObject.name = "btn_box_" + i;
				box [i].gameObject.transform.SetParent (LetterBox.transform, false);
				GameObject txt_object = box [i].transform.FindChild ("GameObject/Text").gameObject;
				txt_object.GetComponent<Text> ().text = img_temp_string [i].ToString ();
				// After the loop, box_text_letter holds the last box's Text.
				box_text_letter = txt_object.GetComponent<Text> ();
				// In Tracing, the letter inside each box starts hidden.
				txt_object.SetActive (false);
				// Local x steps by 105 from -120: index 0 sits at -120 and index 3 at 195.
				box [i].gameObject.transform.localPosition = new Vector3 (-120 + i * 105, 30, 0);
				// Even indices get Learning_Letter1 and all others get Learning_Letter2; the
				// last-index branch chooses the same prefab as the else.
				if (i % 2 == 0) {
					learning_abcd [i] = Instantiate (Learning_Letter1);
				} else if (i == img_temp_string.Length - 1) {
					learning_abcd [i] = Instantiate (Learning_Letter2);
				} else {
					learning_abcd [i] = Instantiate (Learning_Letter2);
				}
				learning_abcd [i].transform.SetParent (Tracing.transform.FindChild ("LettersPanel/Panel"), false);
				// Each tile shows the letter at a random index of the word, so tile order differs
				// from box order; the tile's object name starts as that letter.
				int random_number = canvas.GetComponent<Learning_Random_Number> ().Learning_Randomnumber ();
				learning_abcd [i].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = img_temp_string [random_number].ToString ();
				learning_abcd [i].name = img_temp_string [random_number].ToString ();
				// The letter's own colour is kept if it is still in the palette; otherwise the
				// shuffled palette's first entry is used. Once the palette is empty, the letter's
				// colour is used as is and Remove changes nothing.
				Img_temp_color = CharacterImages.Instance.GetImageData (img_temp_string [random_number].ToString ());
				if (!learning_randomcolor.Contains (Img_temp_color) && learning_randomcolor.Count > 0) {
					DolphinAnimation.instance.ShuffleGenericList (learning_randomcolor);
					Img_temp_color = learning_randomcolor [0];
				}
				DroppingLetterColor (true, Img_temp_color, i, learning_abcd [i]);
				DroppingLetterOutline (Img_temp_color, learning_abcd [i]);
				learning_randomcolor.Remove (Img_temp_color);
			}
			// Gives repeated letters distinct object names. If tiles 0, 2 and 3 all read A, the
			// pass for tile 0 renames tile 2 to A0 and tile 3 to A1. Later passes find no match,
			// because only later tiles get renamed.
			for (int i = 0; i < img_temp_string.Length; i++) {
				int dup_count = 0;
				for (int j = i + 1; j < img_temp_string.Length; j++) {
					if (learning_abcd [i].name == learning_abcd [j].name) {
						learning_abcd [j].name = learning_abcd [j].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text + dup_count.ToString ();
						dup_count++;
					}
				}
			}
			// The coroutine is started by its string name, so renaming image_animator_start breaks
			// this call without any compile error.
			StartCoroutine ("image_animator_start");
		}

		else if (Learning.activeSelf) {
			List<string> learning_randomcolor = new List<string> ();
			learning_randomcolor.Add ("Pink");
			learning_randomcolor.Add ("Yellow");
			learning_randomcolor.Add ("Green");
			learning_randomcolor.Add ("Purple");
			// Unlike Tracing, this panel keeps its position; only its colour is reset.
			GameObject LettersPanelItem = Learning.transform.FindChild ("LettersPanel").gameObject;
			LettersPanelItem.transform.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			if (IsCelebrationCompleted) {
				LetterBox = transform.FindChild ("Learning/LetterBackGround/LetterBox").gameObject;
			} else {
				LetterBox = transform.FindChild ("Background/WaterParent/LetterBackGround/LetterBox").gameObject;
			}
			LetterBox.transform.GetComponent<HorizontalLayoutGroup> ().spacing = -19f;
			uptime = Time.time;
			Delay_pointingWord.Instance.uptime = Time.time;
			for (int i = 0; i < img_temp_string.Length; i++) {
				if (box [i] != null) {
					Destroy (box [i].gameObject);
				}
			}
			if (img_temp != null) {
				Destroy (img_temp.gameObject);
				img_temp = null;
			}
			GameObject learning_panel_items = Learning.transform.FindChild ("LettersPanel/Panel").gameObject;
			for (int i = 0; i < learning_panel_items.transform.childCount; i++) {
				Destroy (learning_abcd [i]);
			}
			// Same wrap at 62 as in Tracing, but read from the Learning score.
			if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element ("Score").Element ("Learning").Attribute ("value").Value == "0") {
				SelectedLetterNumber = 0;
			} else {
				SelectedLetterNumber = int.Parse (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element ("Score").Element ("Learning").Attribute ("value").Value);
				if (SelectedLetterNumber % 62 == 0) {
					SelectedLetterNumber = 0;
				} else {
					SelectedLetterNumber = SelectedLetterNumber % 62;
				}
			}
			// This lookup searches only the ImgData children of the root's ImageData element, not
			// every depth as in Tracing.
			XElement wordNode = xdoc_imgdata_learning.Root.Element ("ImageData").Elements ("ImgData").Where (entry => entry.Attribute ("id").Value == SelectedLetterNumber.ToString ()).FirstOrDefault ();
			img_temp_string = wordNode.Attribute ("name").Value;
			if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element ("Setting").Element ("LetterStyle").Attribute ("value").Value == "capital") {
				img_temp_string = img_temp_string.ToUpper ();
			}
			img_temp = Instantiate (img);
			img_temp.gameObject.SetActive (false);
			img_temp.transform.SetParent (LetterBox.transform.parent.FindChild ("CharacterImage"), false);
			img_temp.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("images/" + img_temp_string.ToLower ());
			img_temp.GetComponent<Image> ().SetNativeSize ();
			canvas.GetComponent<Learning_Random_Number> ().Start_Randomnumber ();
			for (int i = 0; i < img_temp_string.Length; i++) {
				if (i == 0) {
					box [i] = Instantiate (FirstLetter);
				} else if (i == img_temp_string.Length - 1) {
					if (i % 2 == 0) {
						box [i] = Instantiate (LastOddLetter);
					} else {
						box [i] = Instantiate (LastEvenLetter);
					}
				} else if (i % 2 != 0) {
					box [i] = Instantiate (EvenLetter);
				} else if (i % 2 == 0) {
					box [i] = Instantiate (OddLetter);
				}
				box [i].gameObject.name = "btn_box_" + i;
				box [i].gameObject.transform.SetParent (LetterBox.transform, false);

				// The box text is reached by child index rather than by path. It stays visible, in
				// light blue with a white outline.
				GameObject txt_object = box [i].gameObject.transform.GetChild (0).GetChild (0).gameObject;
				txt_object.GetComponent<Text> ().text = img_temp_string [i].ToString ();
				txt_object.GetComponent<Text> ().color = new Color32 (140, 219, 233, 255);
				txt_object.GetComponent<Outline> ().effectColor = new Color32 (255, 255, 255, 255);
				box [i].gameObject.transform.localPosition = new Vector3 (-120 + i * 105, 30, 0);
				if (i % 2 == 0) {
					learning_abcd [i] = Instantiate (Learning_Letter1);
				} else if (i == img_temp_string.Length - 1) {
					learning_abcd [i] = Instantiate (Learning_Letter2);
				} else {
					learning_abcd [i] = Instantiate (Learning_Letter2);
				}
				learning_abcd [i].transform.SetParent (Learning.transform.FindChild ("LettersPanel/Panel"), false);
				int random_number = canvas.GetComponent<Learning_Random_Number> ().Learning_Randomnumber ();
				learning_abcd [i].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = img_temp_string [random_number].ToString ();
				learning_abcd [i].name = img_temp_string [random_number].ToString ();
				Img_temp_color = CharacterImages.Instance.GetImageData (img_temp_string [random_number].ToString ());
				if (!learning_randomcolor.Contains (Img_temp_color) && learning_randomcolor.Count > 0) {
					DolphinAnimation.instance.ShuffleGenericList (learning_randomcolor);
					Img_temp_color = learning_randomcolor [0];
				}

				DroppingLetterColor (true, Img_temp_color, i, learning_abcd [i]);
				DroppingLetterOutline (Img_temp_color, learning_abcd [i]);
				learning_randomcolor.Remove (Img_temp_color);
			}
			for (int i = 0; i < img_temp_string.Length; i++) {
				int dup_count = 0;
				for (int j = i + 1; j < img_temp_string.Length; j++) {
					if (learning_abcd [i].name == learning_abcd [j].name) {
						learning_abcd [j].name = learning_abcd [j].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text + dup_count.ToString ();
						dup_count++;
					}
				}
			}
			StartCoroutine ("image_animator_start");
		}

		else if (FillTheBlank.activeSelf) {
			List<string> learning_randomcolor = new List<string> ();
			learning_randomcolor.Add ("Pink");
			learning_randomcolor.Add ("Yellow");
			learning_randomcolor.Add ("Green");
			learning_randomcolor.Add ("Purple");
			// This branch does not touch the LettersPanel's position or colour.
			if (IsCelebrationCompleted) {
				LetterBox = transform.FindChild ("FillTheBlank/LetterBackGround/LetterBox").gameObject;
			} else {
				LetterBox = transform.FindChild ("Background/WaterParent/LetterBackGround/LetterBox").gameObject;
			}
			LetterBox.transform.GetComponent<HorizontalLayoutGroup> ().spacing = -19f;
			uptime = Time.time;
			Delay_pointingWord.Instance.uptime = Time.time;
			for (int i = 0; i < img_temp_string.Length; i++) {
				if (box [i] != null) {
					Destroy (box [i].gameObject);
				}
			}
			if (img_temp != null) {
				Destroy (img_temp.gameObject);
				img_temp = null;
			}
			GameObject learning_panel_items = FillTheBlank.transform.FindChild ("LettersPanel/Panel").gameObject;
			for (int i = 0; i < learning_panel_items.transform.childCount; i++) {
				Destroy (learning_abcd [i]);
			}
			// The word id wraps at 62 as in the other branches, read from the FillTheBlank score.
			if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element ("Score").Element ("FillTheBlank").Attribute ("value").Value == "0") {
				SelectedLetterNumber = 0;
			} else {
				SelectedLetterNumber = int.Parse (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element ("Score").Element ("FillTheBlank").Attribute ("value").Value);
				if (SelectedLetterNumber % 62 == 0) {
					SelectedLetterNumber = 0;
				} else {
					SelectedLetterNumber = SelectedLetterNumber % 62;
				}
			}
			XElement wordNode = xdoc_imgdata_filltheblank.Root.Element ("ImageData").Elements ("ImgData").Where (entry => entry.Attribute ("id").Value == SelectedLetterNumber.ToString ()).FirstOrDefault ();
			img_temp_string = wordNode.Attribute ("name").Value;
			if (xdocument_handling.instance.Xdoc_SettingMenu.Root.Element ("Setting").Element ("LetterStyle").Attribute ("value").Value == "capital") {
				img_temp_string = img_temp_string.ToUpper ();
			}
			img_temp = Instantiate (img);
			img_temp.gameObject.SetActive (false);
			img_temp.transform.SetParent (LetterBox.transform.parent.FindChild ("CharacterImage"), false);
			img_temp.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("images/" + img_temp_string.ToLower ());
			img_temp.GetComponent<Image> ().SetNativeSize ();
			canvas.GetComponent<Learning_Random_Number> ().Start_Randomnumber ();
			for (int i = 0; i < img_temp_string.Length; i++) {
				if (i == 0) {
					box [i] = Instantiate (FirstLetter);
				} else if (i == img_temp_string.Length - 1) {
					if (i % 2 == 0) {
						box [i] = Instantiate (LastOddLetter);
					} else {
						box [i] = Instantiate (LastEvenLetter);
					}
				} else if (i % 2 != 0) {
					box [i] = Instantiate (EvenLetter);
				} else if (i % 2 == 0) {
					box [i] = Instantiate (OddLetter);
				}
				box [i].gameObject.name = "btn_box_" + i;
				box [i].gameObject.transform.SetParent (LetterBox.transform, false);
				// As in Learning, every box letter starts visible in light blue; some are hidden
				// after the tile loop.
				GameObject txt_object = box [i].gameObject.transform.GetChild (0).GetChild (0).gameObject;
				txt_object.GetComponent<Text> ().text = img_temp_string [i].ToString ();
				txt_object.GetComponent<Text> ().color = new Color32 (140, 219, 233, 255);
				txt_object.GetComponent<Outline> ().effectColor = new Color32 (255, 255, 255, 255);
				box [i].gameObject.transform.localPosition = new Vector3 (-120 + i * 105, 30, 0);
				if (i % 2 == 0) {
					learning_abcd [i] = Instantiate (Learning_Letter1);
				} else if (i == img_temp_string.Length - 1) {
					learning_abcd [i] = Instantiate (Learning_Letter2);
				} else {
					learning_abcd [i] = Instantiate (Learning_Letter2);
				}
				learning_abcd [i].transform.SetParent (FillTheBlank.transform.FindChild ("LettersPanel/Panel"), false);
				int random_number = canvas.GetComponent<Learning_Random_Number> ().Learning_Randomnumber ();
				learning_abcd [i].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = img_temp_string [random_number].ToString ();
				learning_abcd [i].name = img_temp_string [random_number].ToString ();
				Img_temp_color = CharacterImages.Instance.GetImageData (img_temp_string [random_number].ToString ());
				if (!learning_randomcolor.Contains (Img_temp_color) && learning_randomcolor.Count > 0) {
					DolphinAnimation.instance.ShuffleGenericList (learning_randomcolor);
					Img_temp_color = learning_randomcolor [0];
				}

				DroppingLetterColor (true, Img_temp_color, i, learning_abcd [i]);
				DroppingLetterOutline (Img_temp_color, learning_abcd [i]);
				learning_randomcolor.Remove (Img_temp_color);
			}
			// Length / 2 boxes, rounded down, get their text hidden as blanks: two for a
			// five-letter word and none for a one-letter word. FillBlanks_RandomNumber chooses
			// which boxes.
			canvas.GetComponent<FillBlanks_RandomNumber> ().Start_Randomnumber ();
			for (int i = 0; i < img_temp_string.Length / 2; i++) {
				int random_number = canvas.GetComponent<FillBlanks_RandomNumber> ().FillBlanksRandomNumber ();
				box [random_number].transform.FindChild ("GameObject/Text").gameObject.SetActive (false);
			}
			// Each box whose text is still visible copies the sprite name and outline of the first
			// tile showing the same letter, then its text turns white. Blanked boxes keep their
			// plain style.
			for (int i = 0; i < img_temp_string.Length; i++) {
				if (box [i].transform.GetChild (0).GetChild (0).gameObject.activeSelf) {
					for (int j = 0; j < img_temp_string.Length; j++) {
						if (box [i].transform.FindChild ("GameObject/Text").GetComponent<Text> ().text == learning_abcd [j].transform.FindChild ("GameObject/Text").GetComponent<Text> ().text) {
							string spriteName = learning_abcd [j].transform.FindChild ("GameObject").GetComponent<Image> ().sprite.name;
							DroppingLetterColor (false, spriteName, i, box [i]);
							DroppingLetterOutline (spriteName, box [i]);
							box [i].transform.GetChild (0).GetChild (0).GetComponent<Text> ().color = new Color32 (255, 255, 255, 255);
							break;
						}
					}


				}
			}
			// Duplicate tile names are made unique only after the colour matching above, which
			// compares displayed text rather than names.
			for (int i = 0; i < img_temp_string.Length; i++) {
				int dup_count = 0;
				for (int j = i + 1; j < img_temp_string.Length; j++) {
					if (learning_abcd [i].name == learning_abcd [j].name) {
						learning_abcd [j].name = learning_abcd [j].transform.GetChild (0).GetChild (0).GetComponent<Text> ().text + dup_count.ToString ();
						dup_count++;
					}
				}
			}
			StartCoroutine ("image_animator_start");
		}
	}

	/// <summary>
	/// Clears the celebration count and returns the lion to idle before the close sequence starts.
	/// </summary>
	public void IsCloseButtonPressed ()
	{
		// The butterfly may not exist, so it is destroyed only when present.
		if (butterfly != null) {
			Destroy (butterfly);
		}
		CelebrationScore = 0;
		LionAnimationGameplay.instance.IdleAnimation ();
		if (Learning.activeSelf || Tracing.activeSelf || FillTheBlank.activeSelf) {
			// The skip flag is already true when BirdExitAnimOnClose begins. That coroutine runs
			// on the bird's component, so it is bound to the bird object rather than to this one.
			Bird.GetComponent<BirdAnimation> ().isSkipBirdAnim = true;

			Bird.GetComponent<BirdAnimation> ().StartCoroutine ("BirdExitAnimOnClose");
		}
        // The leaves animation is started before CloseUpdate, which runs as a coroutine on this
        // component.
        LeavesAnimationStart();
        StartCoroutine("CloseUpdate");
	}
}

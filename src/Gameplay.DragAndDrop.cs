/*
 * Runs the drag-and-drop step of the letter games. A dragged copy of a letter follows one finger,
 * the nearest free slot among three boxes is highlighted while it moves, and on release the drop
 * is checked against the target word. The public handlers act only for the touch id stored in
 * fingerID, and each release resets it to -1. object_check indexes the dragged letter in
 * temporary_letter and learning_abcd. Correct drops fill target_string until it equals
 * img_temp_string, which then adds to the score and starts the completion animation. Sticker drops
 * take a separate path that places an image on the board and saves its position and the sticker
 * score to XML.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using System.Text;
using Spine.Unity;
using LannoLin.Controllers;

/// <summary>
/// The Alphabet trace games script.When Child Goes to Tracing game screen Depends on Selected Word then letters
/// needed to Draggable and fix in box.
/// </summary>
public partial class Gameplay : MonoBehaviour
{
	/// <summary>
	/// Gets the letter number.
	/// </summary>
	/// <returns>The letter number.</returns>
	/// <param name="tileName">Tile name.</param>
	int letter_check(string tileName)
	{
		// In capital mode the name is upper-cased to match the letter objects; the sticker branch
		// lower-cases it again.
		if (capital) {
			tileName = tileName.ToUpper ();
		}
		
		// Both letter branches search only the first img_temp_string.Length entries of
		// learning_abcd and return the first index whose name matches.
		if (Tracing.activeSelf) {
			for (int i = 0; i < img_temp_string.Length; i++) {
				if (learning_abcd [i].name == tileName) {
					return i;
				}
			}
		} else if (Learning.activeSelf || FillTheBlank.activeSelf) {

			for (int i = 0; i < img_temp_string.Length; i++) {
				if (learning_abcd [i].name == tileName) {
					return i;
				}
			}
		} else if (StickerCollection.activeSelf) {
			tileName = tileName.ToLower ();
			// Only the first nine children of StickerList are searched.
			for (int i = 0; i < 9; i++) {
				if (StickerCollection.transform.FindChild ("StickerList").GetChild (i).name == tileName) {
					return i;
				}
			}
		}
		// -1 means no match or no game panel active; MouseDrag tests object_check >= 0 before
		// moving a letter.
		return -1;
	}

	/// <summary>
	/// Raises the mouse drag for word event.To drag the letter.
	/// </summary>
	/// <param name="position">Position.</param>
	public void MouseDrag(Vector3 position,int touchId)
	{
		// Moves from any other finger are ignored, so a second touch cannot take over the dragged
		// item.
		if (fingerID == touchId) {
			if (MouseDown) {
				// A letter moves only when a valid dragged copy exists; each move also recomputes
				// which box is highlighted.
				if (!StickerCollection.activeSelf && object_check >= 0 && temporary_letter [object_check] != null) {
					Vector3 pos = Camera.main.ScreenToWorldPoint (position);
					pos.z = -4f;
					new_pos.position = pos;
					calculateDistance (new_pos);

				} else if (StickerCollection.activeSelf && StickerClone != null && StickerClone.name == "Sticker_1(Clone)") {
					Vector3 pos = Camera.main.ScreenToWorldPoint (position);

					pos.z = 0f;
					new_pos.position = pos;
				}
				// Set whenever MouseDown is true, even if neither branch moved anything.
				isFingerDrag = true;
			}
		}
	}

	/// <summary>
	/// Zooms the in.
	/// </summary>
	/// <param name="t">T.</param>
	void zoomIn(Transform t)
	{
		// Both zoom helpers tween scale at speed 8; they differ only in the target size, 1.2 or 1.
		iTween.ScaleTo (t.gameObject, iTween.Hash ("x", 1.2f, "y", 1.2f, "speed", 8, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Zooms the out.
	/// </summary>
	/// <param name="t">T.</param>
	void zoomOut(Transform t)
	{
		iTween.ScaleTo (t.gameObject, iTween.Hash ("x", 1f, "y", 1f, "speed", 8, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// The Odd variants keep x negative so the mirrored third box stays flipped while it scales.
	/// </summary>
	void zoomInOdd(Transform t)
	{
		iTween.ScaleTo (t.gameObject, iTween.Hash ("x", -1.2f, "y", 1.2f, "speed", 8, "easetype", iTween.EaseType.linear));
	}

	void zoomOutOdd(Transform t)
	{
		iTween.ScaleTo (t.gameObject, iTween.Hash ("x", -1f, "y", 1f, "speed", 8, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Calculates the distance.
	/// </summary>
	/// <param name="pos">Position.</param>
	public void calculateDistance(RectTransform pos)
	{
		// Vector2.Distance ignores z, so the letter's -4 depth does not affect the distance.
		float distance_A = Vector2.Distance (box [0].transform.position, pos.transform.position);
		float distance_B = Vector2.Distance (box [1].transform.position, pos.transform.position);
		float distance_C = Vector2.Distance (box [2].transform.position, pos.transform.position);
		List<KeyValuePair<string, float>> myList = new List<KeyValuePair<string, float>>();
		// A box is a candidate only if its image sprite name contains "disable" or "Disable" and
		// the letter is within 1.7 world units of it.
		if (box [0].transform.FindChild ("GameObject").GetComponent<Image> ().sprite.name.Contains ("disable") || box [0].transform.FindChild ("GameObject").GetComponent<Image> ().sprite.name.Contains ("Disable")) {
			if (distance_A <= 1.7f) {
				myList.Add(new KeyValuePair<string, float>("0", distance_A));
			}
		}
		if (box [1].transform.FindChild ("GameObject").GetComponent<Image> ().sprite.name.Contains ("disable") || box [1].transform.FindChild ("GameObject").GetComponent<Image> ().sprite.name.Contains ("Disable")) {
			if (distance_B <= 1.7f) {
				myList.Add(new KeyValuePair<string, float>("1", distance_B));
			}
		}
		if (box [2].transform.FindChild ("GameObject").GetComponent<Image> ().sprite.name.Contains ("disable") || box [2].transform.FindChild ("GameObject").GetComponent<Image> ().sprite.name.Contains ("Disable")) {
			if (distance_C <= 1.7f) {
				myList.Add (new KeyValuePair<string, float> ("2", distance_C));
			}
		}
		// Example: A=1.2, B=0.9, C=2.0 leaves A and B; sorting by distance puts "1" first, so box
		// 1 scales to 1.2, gets sorting order 4 and a 220 collider, and the others go back to
		// normal.
		if (myList.Count > 0) {
			var val = myList.OrderBy (x => x.Value).Select (s => s.Key).ToList ();
			switch (val[0]) {
			case "0":
				zoomIn (box [0].transform.GetChild (0));
				zoomOut (box [1].transform.GetChild (0));
				zoomOutOdd (box [2].transform.GetChild (0));
				box [0].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 4;
				box [1].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
				box [2].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
				// The highlighted box gets a 220 collider while the others shrink to 100, so its
				// hit area grows.
				box [0].GetComponent<BoxCollider> ().size = new Vector2 (220f, 220f);
				box [1].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
				box [2].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
				break;
			case "1":
				zoomOut (box [0].transform.GetChild (0));
				zoomIn (box [1].transform.GetChild (0));
				zoomOutOdd (box [2].transform.GetChild (0));
				box [0].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
				box [1].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 4;
				box [2].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
				box [0].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
				box [1].GetComponent<BoxCollider> ().size = new Vector2 (220f, 220f);
				box [2].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
				break;
			case "2":
				zoomOut (box [0].transform.GetChild (0));
				zoomOut (box [1].transform.GetChild (0));
				zoomInOdd (box [2].transform.GetChild (0));
				box [0].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
				box [1].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
				box [2].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 4;
				box [0].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
				box [1].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
				box [2].GetComponent<BoxCollider> ().size = new Vector2 (220f, 220f);
				break;
			case "3":
				box [0].transform.GetChild (0).localScale = new Vector3 (1f, 1f, 1f);
				box [1].transform.GetChild (0).localScale = new Vector3 (1f, 1f, 1f);
				box [2].transform.GetChild (0).localScale = new Vector3 (-1f, 1f, 1f);
				box [0].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3 ;
				box [1].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
				box [2].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
				box [0].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
				box [1].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
				box [2].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
				break;
			}
		} else {
			// With no candidate in range every box returns to normal size; box 2 keeps x at -1 so
			// it stays mirrored.
			box [0].transform.GetChild (0).localScale = new Vector3 (1f, 1f, 1f);
			box [1].transform.GetChild (0).localScale = new Vector3 (1f, 1f, 1f);
			box [2].transform.GetChild (0).localScale = new Vector3 (-1f, 1f, 1f);
			box [0].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3 ;
			box [1].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
			box [2].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
			box [0].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
			box [1].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
			box [2].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
		}
	}

	/// <summary>
	/// Unselect All the letters.
	/// </summary>
	void zoomOutAlphabet()
	{
		// Same reset as in calculateDistance, but each box is checked for null first.
		if (box [0] != null) {
			box [0].transform.GetChild (0).localScale = new Vector3 (1f, 1f, 1f);
			box [0].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
			box [0].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
		}
		if (box [1] != null) {
			box [1].transform.GetChild (0).localScale = new Vector3 (1f, 1f, 1f);
			box [1].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
			box [1].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
		}

		if (box [2] != null) {
			box [2].transform.GetChild (0).localScale = new Vector3 (-1f, 1f, 1f);
			box [2].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
			box [2].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
		}
	}
	/// <summary>
	/// Started by name after the first correct letter in Learning. The jump runs 0.9 + 0.3 + 0.8 =
	/// 2.0 seconds, then the mesh is hidden; the clap check in OnMouseUpForWord reads that renderer
	/// state.
	/// </summary>
	IEnumerator dolphinjump()
	{
		Bird.GetComponent<BirdAnimation>().StartCoroutine("BirdEntryAnim");
		GameObject dolphin = instance.transform.FindChild ("Background/WaterParent/FishSpine/DolphinJump").gameObject;
		dolphin.SetActive (true);
		SkeletonAnimation dolphinSkeletonAnimation = dolphin.GetComponent<SkeletonAnimation> ();
		dolphinSkeletonAnimation.state.ClearTracks ();
		dolphinSkeletonAnimation.state.SetAnimation (0, "Dolphin_Jump", false);
		LionAnimationGameplay.instance.StartCoroutine ("DolphinTrailParticle");
		StartCoroutine (DolphinBigAnimation.instance.startDolphinParticle (0));
		dolphin.GetComponent<MeshRenderer> ().enabled = true;
		dolphin.GetComponent<MeshRenderer> ().sortingOrder = 3;
		yield return new WaitForSeconds (0.9f);
		Gameplay_lionSound.instance.DolphinEyeBlink ();
		yield return new WaitForSeconds (0.3f);
		dolphin.GetComponent<MeshRenderer> ().sortingOrder = 3;
		yield return new WaitForSeconds (0.8f);
		dolphin.GetComponent<MeshRenderer> ().enabled = false;
	}
	/// <summary>
	/// Raises the mouse up for word event.when letter has been dropped.
	/// </summary>
	/// <param name="ClickedObject">Clicked object.</param>
	public void OnMouseUpForWord(GameObject ClickedObject,int touchId){
		if (fingerID == touchId) {
			int i = -1;
			// In free order, i becomes the last box whose name matches the object under the
			// release. In forced order it is lettercount, so only the next expected box is
			// accepted.
			if (!ForceToOrder) {
				for (int j = 0; j < img_temp_string.Length; j++) {
					if (ClickedObject.name == box [j].name) {
						i = j;
					}
				}
			} else {
				i = lettercount;
			}
			// In forced order, a drop on any other box fails this name check and goes to the
			// rejection branch below.
			if (i != -1 && ClickedObject.name == box [i].name) {
				// The time since the previous drop on a box; slow drops earn the praise below.
				diff_time = Time.time - MouseUp_time;
				MouseUp_time = Time.time;
				// Example: drops 0.5 s apart set COUNT to 4; a drop 1.2 s later on the last box
				// sets it to 2; other timings leave COUNT as it was. A match then adds 1.
				if (diff_time <= 1f) {
					COUNT = 4;
				}
				if (diff_time >= 1f && i == img_temp_string.Length - 1) {
					COUNT = 2;
				}
				if (temporary_letter [object_check] != null) {
					// A match means the dragged letter's text equals the word's character at box
					// index i.
					if (temporary_letter [object_check].transform.FindChild ("GameObject/Text").GetComponent<Text> ().text.Equals (img_temp_string [i].ToString ())) {
						COUNT += 1;
						// A box's Text stays hidden until the box is filled, so a filled box
						// rejects new letters except in Learning.
						if (!box [i].transform.FindChild ("GameObject/Text").gameObject.activeSelf || Learning.activeSelf) {

							CrossImageFalse ();

							box [i].transform.GetComponent<Animator> ().enabled = true;

							// target_string is built on the first correct drop. Example: for "cat"
							// in FillTheBlank with 'a' already shown, it starts as "0a0", and
							// dropping 'c' on box 0 gives "ca0".
							if (str_number == 0) {
								for (int j = 0; j < img_temp_string.Length; j++) {
									if (FillTheBlank.activeSelf && box [j].transform.FindChild ("GameObject/Text").gameObject.activeSelf) {
										target_string = target_string + img_temp_string [j].ToString ();

									} else {
										target_string = target_string + "0";
									}
								}
							}

							// Remove then Insert replaces the character at i, so the string keeps
							// the word's length.
							target_string = target_string.Remove (i, 1);
							target_string = target_string.Insert (i, (img_temp_string [i].ToString ()));

							// str_number counts correct drops. The first starts the bird entry
							// (Tracing) or the dolphin jump (Learning); the second starts the bird
							// exit. In FillTheBlank every correct drop starts the exit.
							str_number += 1;

							if (str_number == 1 && Tracing.activeSelf) {
								Bird.GetComponent<BirdAnimation> ().StartCoroutine ("BirdEntryAnim");

							} else if (str_number == 1 && Learning.activeSelf) {
								StartCoroutine ("dolphinjump");
							}

							if (FillTheBlank.activeSelf || (str_number == 2 && (Tracing.activeSelf || Learning.activeSelf))) {
								Bird.GetComponent<BirdAnimation> ().isSkipBirdAnim = true;
								Bird.GetComponent<BirdAnimation> ().StartCoroutine ("BirdExitAnim");
							}


							box [i].transform.FindChild ("font_effect").gameObject.SetActive (true);

							iTween.PunchScale (LetterBox, iTween.Hash ("x", 0.15f, "y", 0.15f, "z", 0.15f, "time", 0.5f, "islocal", true));
							if (Tracing.activeSelf || Learning.activeSelf) {
								LionAnimationGameplay.instance.StartCoroutine ("CorrectMatchAnimation");
							}
							// The dragged letter's sprite name sets the color and outline given to
							// the filled box.
							string tempSprite_Name = temporary_letter [object_check].transform.FindChild ("GameObject").GetComponent<Image> ().sprite.name;
							DroppingLetterColor (false, tempSprite_Name, i, box [i]);


							DroppingLetterOutline (tempSprite_Name, box [i]);

							// The dragged copy is destroyed. The source letter is shown again with
							// its collider off and its GameObject child hidden, so it cannot be
							// picked up again.
							if (temporary_letter [object_check] != null) {
								DestroyTempLetter (temporary_letter [object_check]);
								if (Tracing.activeSelf) {
									learning_abcd [object_check].transform.GetChild (0).GetChild (0).localScale = new Vector3 (1f, 1f, 1f);
								}
								learning_abcd [object_check].SetActive (true);
								learning_abcd [object_check].transform.GetComponent<BoxCollider> ().enabled = false;
								learning_abcd [object_check].transform.FindChild ("GameObject").gameObject.SetActive (false);


							}

							box [i].transform.FindChild ("GameObject/Text").gameObject.SetActive (true);
							box [i].transform.FindChild ("GameObject/Text").GetComponent<Text> ().color = new Color32 (255, 255, 255, 255);

							if (AudioManager.isSoundEnabled) {
								// Example: with a three-letter word and COUNT at 5 after a fast
								// drop, the letter sound is skipped unless FillTheBlank is active.
								if (FillTheBlank.activeSelf || COUNT <= img_temp_string.Length) {
									string buttonName = ClickedObject.transform.FindChild ("GameObject/Text").GetComponent<Text> ().text.ToLower ();
									if (WordSounds.ContainsKey (buttonName)) {
										currentAudio.PlayOneShot (WordSounds [buttonName]);
									}
								}
							}
							if (Tracing.activeSelf || Learning.activeSelf) {
								if (str_number < img_temp_string.Length) {
									// The lion's counter advances only while letters remain to be
									// placed.
									Gameplay_lionSound.instance.lettercount += 1;
								}
								if (COUNT < img_temp_string.Length) {

									Gameplay_lionSound.instance.StartCoroutine ("LetterDragPOsitiveWord");
								}
							}
							// lettercount advances only on a correct placement, so in forced order
							// the next drop targets the following box; in FillTheBlank, the next blank.
							lettercount += 1;
							while (FillTheBlank.activeSelf && lettercount < img_temp_string.Length && box [lettercount].transform.FindChild ("GameObject/Text").gameObject.activeSelf) {
								lettercount += 1;
							}

						} else {
							// A right letter dropped on an already filled box returns to its place
							// through the LetterReleased trigger and letteritween.
							if (temporary_letter [object_check] != null) {
								temporary_letter [object_check].transform.GetComponent<Animator> ().SetTrigger ("LetterReleased");
								letteritween ();
							}
						}
						// The box highlight is reset after every matching drop, accepted or not,
						// because calculateDistance is not called again on release.
						box [0].transform.GetChild (0).localScale = new Vector3 (1f, 1f, 1f);
						box [0].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
						box [1].transform.GetChild (0).localScale = new Vector3 (1f, 1f, 1f);
						box [1].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
						box [2].transform.GetChild (0).localScale = new Vector3 (-1f, 1f, 1f);
						box [2].transform.GetChild (0).GetComponent<Canvas> ().sortingOrder = 3;
						box [0].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
						box [1].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
						box [2].GetComponent<BoxCollider> ().size = new Vector2 (100f, 100f);
						// The word is complete once every position holds its letter.
						// SelectedLetterNumber wraps to 0 when it goes past 61, and only then is
						// the value written to Score/Montessori in SettingMenu.xml.
						if (target_string == img_temp_string) {
							SelectedLetterNumber++;
							if (SelectedLetterNumber > 61)
							{
								SelectedLetterNumber = 0;
								XDocument xDoc = xdocument_handling.instance.Xdoc_SettingMenu;
								xDoc.Root.Element ("Score").Element ("Montessori").Attribute ("value").Value = SelectedLetterNumber.ToString ();
								File.WriteAllBytes (Application.persistentDataPath + "/SettingMenu.xml", Encoding.UTF8.GetBytes ((xDoc).ToString ()));
							}
						
							// The completion sound plays only if the last drop came at least 1.5 s
							// after the one before it.
							if (diff_time >= 1.5f) {

								Gameplay_lionSound.instance.LetterCompleteSound ();
							}
							Delay_pointingWord.Instance.IsWordCompleted = true;
							destroy_letter = false;
						
							currentscore += 1;
							GoodLuckScore += 1;
							CelebrationScore += 1;
							BarFilling.instance.ScoreBarFill (CelebrationScore);
							GameObject dolphin = instance.transform.FindChild ("Background/WaterParent/FishSpine/DolphinJump").gameObject;
							// The clap jump starts only when the first-letter dolphin jump is no
							// longer visible.
							if (Learning.activeSelf) {
								if (!dolphin.GetComponent<MeshRenderer> ().enabled) {
									GameObject dolphinclap = instance.transform.FindChild ("Background/WaterParent/FishSpine/Dolphin_Clap_Jump").gameObject;
									dolphinclap.SetActive (true);
									SkeletonAnimation dolphinClapSkeletonAnimation = dolphinclap.GetComponent<SkeletonAnimation> ();
									dolphinClapSkeletonAnimation.state.ClearTracks ();
									dolphinClapSkeletonAnimation.state.SetAnimation (0, "Dolphin_Front_Jump_Clapping", false);
									StartCoroutine (DolphinClapAnimation.instance.startDolphinClapParticle (0));
								}
							}

							StartCoroutine ("spell_complete_anim");
						
						}
					} else {
						// Wrong letter: it returns to its place. The error animation plays only if
						// the box is still unfilled (its sprite name contains "Disable"). Learning
						// shakes the box text; the other modes show the cross image.
						if (temporary_letter [object_check] != null) {
							temporary_letter [object_check].transform.GetComponent<Animator> ().SetTrigger ("LetterReleased");
							letteritween ();
						}
						if (box [i].transform.FindChild ("GameObject").GetComponent<Image> ().sprite.name.Contains ("Disable")) {
							LionAnimationGameplay.instance.InCorrectMatchAnimation ();
							if (Learning.activeSelf) {
								StartCoroutine (LearningLetterUnmatchCrossSignAnimation (box [i].transform.FindChild ("GameObject/Text").gameObject, i));
							} else {
								StartCoroutine ("LetterUnmatchCrossSignAnimation", box [i].transform.FindChild ("GameObject/Img_Cross").gameObject);
							}
						} 
					}
				} else {
					if (temporary_letter [object_check] != null) {
						temporary_letter [object_check].transform.GetComponent<Animator> ().SetTrigger ("LetterReleased");
						letteritween ();
					}
					if (box [i].transform.FindChild ("GameObject").GetComponent<Image> ().sprite.name.Contains ("Disable")) {
						LionAnimationGameplay.instance.InCorrectMatchAnimation ();
						if (Learning.activeSelf) {
							StartCoroutine (LearningLetterUnmatchCrossSignAnimation (box [i].transform.FindChild ("GameObject/Text").gameObject, i));
						} else {
							StartCoroutine ("LetterUnmatchCrossSignAnimation", box [i].transform.FindChild ("GameObject/Img_Cross").gameObject);
						}
					} 
				}
			} else {
				// The release missed the expected box, so the letter returns. A raycast from
				// Input.mousePosition (up to 100 units) finds which box, if any, lies under the
				// pointer, so an unfilled box can still show the error.
				if (temporary_letter [object_check] != null) {
					temporary_letter [object_check].transform.GetComponent<Animator> ().SetTrigger ("LetterReleased");
					letteritween ();
				}

				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, 100)) {
					if (hit.collider.name.Contains ("box")) {
						for (int j = 0; j < img_temp_string.Length; j++) {
							if (box [j].name == hit.collider.name) {
								i = j;
								break;
							}
						}
					}
				}
				if (i != -1 && box [i].transform.FindChild ("GameObject").GetComponent<Image> ().sprite.name.Contains ("Disable")) {
					LionAnimationGameplay.instance.InCorrectMatchAnimation ();
					if (Learning.activeSelf) {
						StartCoroutine (LearningLetterUnmatchCrossSignAnimation (box [i].transform.FindChild ("GameObject/Text").gameObject, i));
					} else {

						StartCoroutine ("LetterUnmatchCrossSignAnimation", box [i].transform.FindChild ("GameObject/Img_Cross").gameObject);
					}
				} 

			}
			// Cleared so that further events for this touch are ignored until a new press sets
			// fingerID.
			fingerID = -1;
		}
	}
	/// <summary>
	/// Crosses the false animation.Unactive All other Cross Symbols.
	/// </summary>
	void CrossImageFalse()
	{	
		// Stops the cross animations started by these names before their visuals are reset.
		StopCoroutine ("LearningLetterUnmatchCrossSignAnimation");
		StopCoroutine ("LetterUnmatchCrossSignAnimation");
		for (int i = 0; i < img_temp_string.Length; i++) {
			if (Learning.activeSelf) {
				// In Learning, box 2's text is reset to x -1 to keep its mirroring; the other
				// modes hide each box's cross image.
				if (i == 2) {
					box [i].transform.FindChild ("GameObject/Text").localScale = new Vector3 (-1, 1, 1);
				} else {
					box [i].transform.FindChild ("GameObject/Text").localScale = Vector3.one;
				}
			} else {
				box [i].transform.FindChild ("GameObject/Img_Cross").gameObject.SetActive (false);
			}
		}
	}
	/// <summary>
	/// When Sticker have dropped then this function handled.Sticker Gets droped on Screen.
	/// </summary>
	/// <param name="ClickedObject">Clicked object.</param>
	/// <param name="position">Position.</param>
	public void OnMouseUpForSticker(GameObject ClickedObject, Vector3 position,int touchId){
		// Like the letter handler, this acts only for the touch that picked the sticker up, and it
		// resets fingerID at the end.
		if (fingerID == touchId) {
			IsStickerPicked=true;
			if (StickerClone != null) {
				// stickercount gives each placed image a unique numeric name; StickerScores is
				// saved to SettingMenu.xml below.
				stickercount += 1;
				StickerScores += 1;
				ImageClone = Instantiate (StickerImage);
				ImageClone.name = stickercount.ToString ();
			
				ImageClone.transform.SetParent (StickerCollection.transform.FindChild ("StickerBoard").FindChild ("StickerPanel"), false);
				// The board image takes the sprite from the dragged clone's grandchild before the
				// clone is destroyed.
				ImageClone.transform.GetChild (0).GetComponent<Image> ().sprite = StickerClone.transform.GetChild (0).GetChild (0).GetComponent<Image> ().sprite;
				DestroyTempLetter (StickerClone);
				Vector3 pos = Camera.main.ScreenToWorldPoint (position);
				pos.z = 0f;
				ImageClone.transform.position = pos;
				// The image grows in from scale 2 over 1 second. StickerSound is called on this
				// object when the tween starts, and StarBack is called with the image when it
				// ends.
				iTween.ScaleFrom (ImageClone, iTween.Hash ("onstart", "StickerSound", "onstarttarget", gameObject, "x", 2, "y", 2, "time", 1, "easetype", iTween.EaseType.easeInElastic, "oncomplete", "StarBack", "oncompletetarget", gameObject, "oncompleteparams", ImageClone));

				// The position saved is local to StickerPanel, with z forced to 0.
				Vector3 local = ImageClone.transform.localPosition;
				Vector3 vect = new Vector3 (local.x, local.y, 0f);

				ImageClone.transform.gameObject.GetComponent<Canvas> ().overrideSorting = true;
				ImageClone.transform.gameObject.GetComponent<Canvas> ().sortingOrder = 2;
				// The saved sticker id is the StickerList child at object_check + 1, parsed as an
				// integer; a non-numeric name throws here.
				int stickernumber = int.Parse (StickerCollection.transform.FindChild ("StickerList").GetChild (object_check + 1).name);
				XElement collectedSticker = new XElement ("CollectedStickers", new XAttribute ("id", stickernumber.ToString ()), new XAttribute ("xpos", vect.x.ToString ()), new XAttribute ("ypos", vect.y.ToString ()), new XAttribute ("zpos", vect.z.ToString ()), new XAttribute ("stickername", StickerName));
				// One CollectedStickers element is added per drop, then the whole document is
				// saved.
				xdocument_handling.instance.Xdoc_StickerCollection.Element ("Resources").Element ("Sticker").Add (collectedSticker);
				XMLParser.SaveXML (xdocument_handling.instance.Xdoc_StickerCollection, "StickerCollection.xml", true);
				byte[] tempxml = File.ReadAllBytes (Application.persistentDataPath + "/SettingMenu.xml");



				xdocument_handling.instance.Xdoc_SettingMenu.Root.Element ("Score").Element ("StickerScore").Attribute ("value").Value = StickerScores.ToString ();
				XMLParser.SaveXML (xdocument_handling.instance.Xdoc_SettingMenu, "SettingMenu.xml", true);
				StartCoroutine ("StickerCollectionNextFunction");

				Main_menu.MainmenuInstance.IsStickerCollected = true;
				// The panel collider is turned off, so only one sticker can be placed until
				// something turns it back on.
				StickerCollection.transform.FindChild ("StickerBoard/StickerPanel").GetComponent<BoxCollider> ().enabled = false;
			}
			fingerID = -1;
		}
	}

}

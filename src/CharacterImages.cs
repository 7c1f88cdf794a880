/*
 * Expands the asset's entries into a per-letter color lookup at Start. Awake registers the first
 * instance as the static Instance, and GetImageData finds nothing before Start has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using System;

public class CharacterImages : MonoBehaviour
{
    public CharacterImageData _CharacterImageData;
    List<CharacterData> ImageColorData = new List<CharacterData>();
    public static CharacterImages Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A later instance stays active but is not registered.
            return;
        }
    }

    void Start()
    {
        foreach (CharacterData data in _CharacterImageData.characterdata)
        {
            foreach (char letter in data.CharacterName)
            {
                if (letter != ',')
                {
                    // Each other character, spaces included, becomes its own entry, so a letter
                    // listed twice gets two entries.
                    ImageColorData.Add(new CharacterData(letter.ToString(), data.Imagecolor));
                }
            }
        }
    }

    public string GetImageData(string Letter)
    {
        // Linear scan where the first matching entry wins, and an unknown letter yields null.
        foreach (CharacterData Data in ImageColorData)
        {
            if (Letter.Equals(Data.CharacterName))
            {
                return Data.Imagecolor.ToString();
            }
        }
        return null;
    }

    public void SetImageData(int ColorNumber, GameObject Temp_Letter)
    {

    }

}

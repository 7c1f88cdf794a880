/*
 * Defines an editor-creatable asset holding a list of entries, each pairing a CharacterName string
 * with an ImageColor value.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class CharacterImageData : ScriptableObject
{
    public List<CharacterData> characterdata;
}

[System.Serializable]
public class CharacterData
{
    /// <summary>
    /// May list several characters; commas are skipped when CharacterImages splits it into letters.
    /// </summary>
    public string CharacterName;
    public ImageColor Imagecolor;

    public CharacterData(string _CharacterName, ImageColor _Imagecolor)
    {
        CharacterName = _CharacterName;
        Imagecolor = _Imagecolor;
    }
}

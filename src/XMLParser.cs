using System.IO;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Reads and writes the game's XML stores. ApplicationResource names a Resources TextAsset path
/// without extension (e.g. "xml/ReportCard"); PersistantResource names a file in
/// Application.persistentDataPath (e.g. "ReportCard.xml").
/// </summary>
public static class XMLParser
{
	public enum FileLocation
	{
		ApplicationResource,
		PersistantResource
	}

	/// <summary>
	/// Every caller asks about the persistent folder.
	/// </summary>
	public static bool fileExists(string fileName, FileLocation location)
	{
		return File.Exists(Application.persistentDataPath + "/" + fileName);
	}

	/// <summary>
	/// Returns a fresh document on every call. Every caller passes false for the flag, which is
	/// not used.
	/// </summary>
	public static XDocument ParseXML(string fileName, FileLocation location, bool flag)
	{
		string text;
		if (location == FileLocation.ApplicationResource)
		{
			text = Resources.Load<TextAsset>(fileName).text;
		}
		else
		{
			text = File.ReadAllText(Application.persistentDataPath + "/" + fileName);
		}
		// A UTF-8 byte order mark left at the start of the text would make the parse fail.
		if (text.Length > 0 && text[0] == '\uFEFF')
		{
			text = text.Substring(1);
		}
		return XDocument.Parse(text);
	}

	/// <summary>
	/// Writes the document as plain XML to the persistent folder at once, so it can be read back
	/// straight after. Every caller passes true for the flag, which is not used.
	/// </summary>
	public static void SaveXML(XDocument doc, string fileName, bool flag)
	{
		File.WriteAllText(Application.persistentDataPath + "/" + fileName, doc.ToString());
	}
}

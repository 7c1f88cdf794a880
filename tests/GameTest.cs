using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh persistent folder; Start() boots the game through the host's scenes, and Run() feeds
/// the player's commands, returning what the console showed.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Folder;

    protected GameTest()
    {
        Folder = Path.Combine(Path.GetTempPath(), "spelling-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
    }

    protected string Start(int width = 1280, int height = 800)
    {
        return Capture(() => Host.Start(width, height));
    }

    protected string Run(params string[] lines)
    {
        return Capture(() =>
        {
            foreach (string line in lines)
            {
                Host.Execute(line);
            }
        });
    }

    static string Capture(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }

    protected XDocument Saved(string file)
    {
        return XDocument.Load(Path.Combine(Folder, file));
    }

    protected void Save(XDocument doc, string file)
    {
        doc.Save(Path.Combine(Folder, file));
    }

    protected static string Setting(XDocument settings, string group, string name)
    {
        return settings.Root.Element(group).Element(name).Attribute("value").Value;
    }

    protected static GameObject Find(string path)
    {
        return Host.Find(path);
    }

    /// <summary>
    /// Spells the current word of a mode ("Tracing", "Learning" or "FillTheBlank") the way a child would: for each box
    /// still to fill (its sprite still a "Disable" one), in order, drags the free tile with that box's letter onto it and
    /// waits half a second, or as long as asked. Returns the console output.
    /// </summary>
    protected string Spell(string mode, float pause = 0.5f)
    {
        string board = "Gameplay/" + mode;
        string output = "";
        Transform boxes = Find(board + "/LetterBackGround/LetterBox").transform;
        foreach (Transform box in Enumerable.Range(0, boxes.childCount).Select(i => boxes.GetChild(i)).ToList())
        {
            if (!box.FindChild("GameObject").GetComponent<Image>().sprite.name.Contains("Disable"))
            {
                continue;
            }
            string letter = box.FindChild("GameObject/Text").GetComponent<Text>().text;
            foreach (Transform tile in Find(board + "/LettersPanel/Panel").transform)
            {
                if (tile.GetComponent<BoxCollider>().enabled && tile.FindChild("GameObject/Text").GetComponent<Text>().text == letter)
                {
                    output += Run("drag " + board + "/LettersPanel/Panel/" + tile.name + " " + board + "/LetterBackGround/LetterBox/" + box.name, "wait " + pause);
                    break;
                }
            }
        }
        return output;
    }

    public void Dispose()
    {
        StandIn.Reset();
        Directory.Delete(Folder, true);
    }
}

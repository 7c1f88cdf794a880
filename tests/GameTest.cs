using System;
using System.IO;
using System.Xml.Linq;
using UnityEngine;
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

    public void Dispose()
    {
        StandIn.Reset();
        Directory.Delete(Folder, true);
    }
}

// Stand-in for the game's low-latency sound plug-in (AudioCenter): ids for loaded sound names;
// playSound reports the sound on standard error, and does nothing while muted.
using System;
using System.Collections.Generic;

public static class AudioCenter
{
    private static readonly Dictionary<int, string> sounds = new Dictionary<int, string>();
    private static int nextId = 1;

    public static bool Muted { get; private set; }

    public static int loadSound(string name)
    {
        sounds[nextId] = name;
        return nextId++;
    }

    public static void unloadSound(int soundId)
    {
        sounds.Remove(soundId);
    }

    public static void playSound(int soundId)
    {
        if (!Muted && sounds.ContainsKey(soundId))
        {
            Console.Error.WriteLine("[stub] sound " + sounds[soundId]);
        }
    }

    public static void Mute()
    {
        Muted = true;
    }

    public static void Unmute()
    {
        Muted = false;
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game's scripts: builds the scene's GameObject, feeds touches, the
/// mouse and keys, and runs frames, from commands read one a line (see README.md).
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds every script, so pause, resume, Update and gizmo calls all reach them through
    /// SendMessage on this one object.
    /// </summary>
    static GameObject scene = new GameObject();
    /// <summary>
    /// Keyed by fingerId, so a second touch command for the same finger before a frame replaces the
    /// first.
    /// </summary>
    static Dictionary<int, Touch> fingers = new Dictionary<int, Touch>(); // Touches still down.
    static int frameNumber = 0;
    /// <summary>
    /// The volume last printed; Frame compares against it so that it prints only changes.
    /// </summary>
    static float lastVolume;

    public static void Main(string[] args)
    {
        Screen.width = 1080;
        Screen.height = 1920;
        Screen.dpi = 400;
        Application.isPlaying = true;
        // An orthographic size of 5 makes the view 10 world units high, so at 1920 pixels one
        // pixel is 10 / 1920 of a unit.
        Camera.main = new Camera { orthographic = true, orthographicSize = 5 };
        scene.AddComponent<VoInput>();
        // AddComponent calls Awake at once, so VoMusic's Awake runs before source is assigned
        // here.
        scene.AddComponent<VoMusic>().source = scene.AddComponent<AudioSource>();
        // Seeds the comparison so the first frame prints nothing unless something changed the
        // volume.
        lastVolume = VoMusic.I.source.volume;

        TextReader reader = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        for (int number = 1; (line = reader.ReadLine()) != null; number++)
        {
            // Drops everything after '#', then splits on whitespace; "frame 0.05 3 # three" gives
            // frame, 0.05 and 3, and a blank or comment-only line is skipped.
            string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                // A false return means an unknown command or word; both fall through to the same
                // message. A missing word throws IndexOutOfRangeException and a bad number
                // FormatException, which are caught; any other exception ends the run.
                if (Run(words)) continue;
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException || e is ArgumentException)
            {
            }
            Console.WriteLine("line " + number + ": cannot read \"" + line.Trim() + "\"");
        }
    }

    static float Number(string word)
    {
        // The invariant culture keeps "0.05" readable whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "screen":
                Screen.width = int.Parse(words[1]);
                Screen.height = int.Parse(words[2]);
                Screen.dpi = Number(words[3]);
                return true;
            case "editor":
                Application.isEditor = true;
                return true;
            case "touch":
                // The phase name is matched without regard to case, so "touch 1 began 540 960"
                // works.
                TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), words[2], true);
                int id = int.Parse(words[1]);
                // The touch is only stored; scripts see it at the next frame command.
                fingers[id] = new Touch { fingerId = id, phase = phase, position = new Vector2(Number(words[3]), Number(words[4])) };
                return true;
            case "mouse":
                string button = words.Length > 3 ? words[3] : "";
                // The button word is optional: "mouse 540 960" only moves the pointer, and a fifth
                // word is refused.
                if (words.Length > 4 || (button != "" && button != "down" && button != "up")) return false;
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                Input.mouseButtonDown = button == "down";
                Input.mouseButtonUp = button == "up";
                return true;
            case "key":
                if (words[1] != "up" && words[1] != "down") return false;
                Input.keyDown = words[1] == "up" ? KeyCode.UpArrow : KeyCode.DownArrow;
                return true;
            case "frame":
                float seconds = Number(words[1]);
                // "frame 0.05 3" runs three 0.05 s frames, each printing its own report; a count
                // of 0 runs none.
                int count = words.Length > 2 ? int.Parse(words[2]) : 1;
                for (int i = 0; i < count; i++) Frame(seconds);
                return true;
            case "music":
                if (words[1] == "begin") VoMusic.I.Begin();
                else if (words[1] == "on" || words[1] == "off") VoMusic.SetState(words[1] == "on");
                else return false;
                Console.WriteLine("music " + (VoMusic.GetState() ? "on" : "off") + ", volume " + Volume());
                return true;
            case "external":
                if (words[1] != "on" && words[1] != "off") return false;
                VoBinding.musicPlaying = words[1] == "on";
                return true;
            case "pause":
            case "resume":
                scene.SendMessage("OnApplicationPause", words[0] == "pause");
                Console.WriteLine(words[0] + ", volume " + Volume());
                return true;
        }
        return false;
    }

    /// <summary>
    /// Updating lastVolume here keeps the next Frame from printing the same volume again.
    /// </summary>
    static string Volume()
    {
        lastVolume = VoMusic.I.source.volume;
        return lastVolume.ToString("F3", CultureInfo.InvariantCulture);
    }

    static void Frame(float seconds)
    {
        Time.deltaTime = seconds;
        Time.time += seconds;
        // A fresh array each frame means scripts never see a touch removed or aged after Update.
        Input.touches = new Touch[fingers.Count];
        fingers.Values.CopyTo(Input.touches, 0);
        scene.SendMessage("Update");

        // Frame numbers run on from 1 across every frame command.
        Console.WriteLine("frame " + ++frameNumber);
        TouchArray taps = VoInput.GetTaps();
        for (int i = 0; i < taps.Count(); i++)
        {
            Tap tap = taps.Get(i) as Tap;
            Console.WriteLine("  tap pos " + tap.pos + " count " + tap.count + " touchID " + tap.touchID);
        }
        TouchArray flicks = VoInput.GetFlicks();
        for (int i = 0; i < flicks.Count(); i++)
        {
            Flick flick = flicks.Get(i) as Flick;
            Console.WriteLine("  flick dir " + flick.dir + " vector " + flick.vector + " onRelease " + flick.onRelease);
        }
        TouchArray holds = VoInput.GetHolds();
        for (int i = 0; i < holds.Count(); i++)
        {
            Hold hold = holds.Get(i) as Hold;
            Console.WriteLine("  hold pos " + hold.pos + " lifetime " + hold.lifetime.ToString("F2", CultureInfo.InvariantCulture) + " firstHold " + hold.firstHold);
        }
        TouchArray slides = VoInput.GetSlides();
        for (int i = 0; i < slides.Count(); i++)
        {
            Slide slide = slides.Get(i) as Slide;
            Console.WriteLine("  slide " + slide.state + " curPos " + slide.curPos + " flick " + slide.flick);
        }
        // Gizmos are drawn only in editor mode, after Update has set this frame's state.
        if (Application.isEditor) scene.SendMessage("OnDrawGizmos");
        if (VoMusic.I.source.volume != lastVolume) Console.WriteLine("  music volume " + Volume());

        // What a finger did this frame is done: it stays down, still, until it ends.
        foreach (Touch touch in new List<Touch>(fingers.Values))
        {
            // Iterating a copy lets the loop remove and replace entries. A finger that Ended or
            // was Canceled is dropped; any other stays at the same position as Stationary, so
            // "touch 1 began" and two frames give Began, then Stationary.
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) fingers.Remove(touch.fingerId);
            else fingers[touch.fingerId] = new Touch { fingerId = touch.fingerId, phase = TouchPhase.Stationary, position = touch.position };
        }
        // These flags stand for this frame only, so they are cleared before the next command.
        Input.mouseButtonDown = false;
        Input.mouseButtonUp = false;
        Input.keyDown = KeyCode.None;
    }
}

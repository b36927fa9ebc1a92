using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part: each test gets a fresh scene with VoInput, VoMusic and its AudioSource, and
/// the host's and the scripts' static state set back.
/// </summary>
public abstract class SceneTest
{
    protected GameObject scene = new GameObject();

    protected SceneTest()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        Screen.dpi = 400;
        Time.deltaTime = 0;
        Time.time = 0;
        Input.touches = new Touch[0];
        Input.mousePosition = new Vector3(540, 960, 0);
        Application.isEditor = false;
        Application.isPlaying = true;
        Camera.main = new Camera { orthographic = true, orthographicSize = 5 };
        PlayerPrefs.DeleteAll();
        VoBinding.musicPlaying = false;
        AndroidHelper.statusBarHeight = 0;
        VoInput.disabled = false;
        VoInput.lastTapTime = 0;
        VoInput.lastTapPos = Vector2.zero;
        VoInput.lastTapCount = 0;
        VoMusic.overrideToggle = false;
        VoMusic.volumeQuiet = 0;
        scene.AddComponent<VoInput>();
        scene.AddComponent<VoMusic>().source = scene.AddComponent<AudioSource>();
    }

    /// <summary>
    /// One frame as Unity runs it: time advances, these are the touches, Update is sent, and what was
    /// pressed this frame is let go.
    /// </summary>
    protected void Frame(float seconds, params Touch[] touches)
    {
        Time.deltaTime = seconds;
        Time.time += seconds;
        Input.touches = touches;
        scene.SendMessage("Update");
        Input.mouseButtonDown = false;
        Input.mouseButtonUp = false;
        Input.keyDown = KeyCode.None;
    }

    protected static Touch Finger(int id, TouchPhase phase, float x, float y)
    {
        return new Touch { fingerId = id, phase = phase, position = new Vector2(x, y) };
    }
}

// Stand-in for the game's native side on the phone, which cannot run here. Each call returns a
// field that the example or a test sets.

public static class VoBinding
{
    public static bool musicPlaying = false; // Another app plays music.

    public static bool IsMusicPlaying()
    {
        return musicPlaying;
    }
}

public static class AndroidHelper
{
    public static int statusBarHeight = 0; // In pixels.

    public static int GetStatusBarHeight()
    {
        return statusBarHeight;
    }
}

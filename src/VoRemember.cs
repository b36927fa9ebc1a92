using UnityEngine;

/// <summary>
/// The game's saved settings, stored on the device through PlayerPrefs.
/// </summary>
public static class VoRemember
{
    public static bool onlyLocalSave = false; // Set while a setting is for this device only.

    public static void Bool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static bool Bool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }
}

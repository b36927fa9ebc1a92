using UnityEngine;

public static class VoHelp
{
    /// <summary>
    /// Logs the message when the condition fails, and goes on: callers handle the failure themselves.
    /// </summary>
    public static void Assert(bool condition, string message = "Assertion failed.")
    {
        if (!condition) Debug.LogError(message);
    }
}

using UnityEngine;

/// <summary>
/// One instance per component type, reachable through I once Unity has called Awake.
/// </summary>
public class VoSingleton<T> : MonoBehaviour where T : VoSingleton<T>
{
    public static T I;

    public virtual void Awake()
    {
        I = (T)this;
    }
}

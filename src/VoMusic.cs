/*
 * Plays a background track whose target volume follows a locally saved music toggle, held at zero
 * while other music plays unless overrideToggle is set. Update eases the volume toward that
 * target, and resuming from pause re-reads both the toggle and the external player state.
 */
using UnityEngine;

public class VoMusic : VoSingleton<VoMusic>
{	
	public static bool overrideToggle = false; // The music toggle will override the playing external music.

	public AudioSource source;
	public static bool externalMusicPlaying = false;
	public static float volumeQuiet = 0.0f; // For smash bros.
	public float volumeSnap = 0.5f;
	static float goalVolume;


	public void Begin()
	{
		externalMusicPlaying = VoBinding.IsMusicPlaying();
		source.Play();
		SetState(GetState());
		source.volume = goalVolume;
	}

    void Update()
    {
		// Eases toward goalVolume by volumeSnap*deltaTime of the gap per frame, capped at 1 -
		// volumeQuiet.
		VoMusic.I.source.volume = Mathf.Clamp(Mathf.Lerp(VoMusic.I.source.volume, goalVolume, Time.deltaTime * volumeSnap), 0, 1.0f-volumeQuiet);
	}

    public static void SetState(bool state)
    {
        VoRemember.onlyLocalSave = true;
        VoRemember.Bool("MusicState", state);
        VoRemember.onlyLocalSave = false;
		// If it sets to true but there's music playing don't turn it on unless overrideToggle.
		goalVolume = state && (overrideToggle || !externalMusicPlaying) ? 1.0f : 0.0f;

		// Muting applies at once, while turning on fades in through Update.
		if (goalVolume == 0.0f) VoMusic.I.source.volume = goalVolume;
    }

    public static bool GetState()
    {
        VoRemember.onlyLocalSave = true;
        bool musicState = VoRemember.Bool("MusicState");
        VoRemember.onlyLocalSave = false;
        return musicState;
    }

	public void OnApplicationPause(bool paused)
	{
		VoMusic.I.source.volume = 0.0f;
		if (!paused)
		{
			externalMusicPlaying = VoBinding.IsMusicPlaying();
			SetState(GetState());
		}
	}
}

using UnityEngine;
using Xunit;

public class VoMusicTests : SceneTest
{
    AudioSource Source { get { return VoMusic.I.source; } }

    [Fact]
    public void BeginWithSettingOnPlaysAtFullVolume()
    {
        VoMusic.SetState(true);
        VoMusic.I.Begin();
        Assert.True(Source.isPlaying);
        Assert.Equal(1f, Source.volume);
    }

    [Fact]
    public void SetStateOffSilencesAtOnceAndIsStored()
    {
        VoMusic.SetState(true);
        VoMusic.I.Begin();
        VoMusic.SetState(false);
        Assert.Equal(0f, Source.volume);
        Assert.False(VoMusic.GetState());
    }

    [Fact]
    public void SetStateOnFadesInUpToOneLessQuiet()
    {
        VoMusic.volumeQuiet = 0.2f;
        VoMusic.I.Begin();
        VoMusic.SetState(true);
        Assert.Equal(0f, Source.volume);
        Frame(0.1f);
        Assert.InRange(Source.volume, 0.01f, 0.1f);
        Frame(10f);
        // After a long enough frame the fade settles at 1 - volumeQuiet = 1 - 0.2 = 0.8.
        Assert.Equal(0.8f, Source.volume, 3);
    }

    [Fact]
    public void OtherMusicKeepsItSilentUnlessOverrideToggle()
    {
        VoBinding.musicPlaying = true;
        VoMusic.SetState(true);
        VoMusic.I.Begin();
        Assert.Equal(0f, Source.volume);

        VoMusic.overrideToggle = true;
        VoMusic.I.Begin();
        Assert.Equal(1f, Source.volume);
    }

    [Fact]
    public void PauseSilencesAndResumeChecksOtherMusicAgain()
    {
        VoMusic.SetState(true);
        VoMusic.I.Begin();
        scene.SendMessage("OnApplicationPause", true);
        Assert.Equal(0f, Source.volume);

        VoBinding.musicPlaying = true;
        scene.SendMessage("OnApplicationPause", false);
        Frame(0.5f);
        // Other music found on resume keeps the volume at 0 even half a second later.
        Assert.Equal(0f, Source.volume);
    }
}

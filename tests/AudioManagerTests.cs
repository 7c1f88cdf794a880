/*
 * Sets sound off in PlayerPrefs before AudioManager reads its flags, then checks that music keeps
 * its default of on, that toggling music tells a listener the new off value, and that the change
 * is still in PlayerPrefs after a reset.
 */
using LannoLin.Controllers;
using UnityEngine;
using Xunit;

public class AudioManagerTests : GameTest
{
    [Fact]
    public void FlagsAreReadFromAndSavedToPlayerPrefs()
    {
        StandIn.Reset();
        PlayerPrefs.SetInt("isSoundEnabled", 0);
        AudioManager.initAudioStatus();
        Assert.False(AudioManager.isSoundEnabled);
        Assert.True(AudioManager.isMusicEnabled);

        bool heard = true;
        AudioManager.OnMusicStatusChangedEvent += value => heard = value;
        AudioManager.ToggleMusicStatus();
        Assert.False(heard);

        StandIn.Reset();
        Assert.Equal(0, PlayerPrefs.GetInt("isMusicEnabled", 1));
    }
}

/*
 * Checks the menus, the music and sound player, the toast and the time formatter. Each test builds
 * a fresh scene with Game.Start, drives it with text commands or direct calls, and advances
 * simulated time with Engine.Run. Played sounds are read back from the captured console output
 * through Game.Sounds, so every test starts with Game.Start to reset that output along with the
 * prefs. Some tests start twice; passing false keeps the saved prefs, so the second start shows
 * what a new launch picks up.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuAndSoundTests
{
    [Fact]
    public void PauseStopsTimeAndLowersTheVolumeUntilResume()
    {
        Scene s = Game.Start();
        s.Do("play");
        s.Do("pause");
        Assert.True(s.menu.gameMenu.activeSelf);
        Assert.False(s.menu.gameMenuButton.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Pausing lowers the listener volume to 0.3 rather than muting it, and resume puts it back
        // to 1.
        Assert.Equal(0.3f, AudioListener.volume);
        s.Do("resume");
        Assert.False(s.menu.gameMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void WinShowsTheWinMenuAndLosingAlsoStopsTimeAndMutesTheSources()
    {
        Scene s = Game.Start();
        s.menu.Win();
        Engine.Run(Engine.FrameTime);
        Assert.True(s.menu.winMenu.activeSelf);
        // Winning leaves the time scale at 1. Only losing stops time, as checked after GameOver
        // below.
        Assert.Equal(1f, Time.timeScale);
        s.menu.GameOver();
        Engine.Run(Engine.FrameTime);
        Assert.True(s.menu.looseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Losing also mutes every source the sound player holds.
        Assert.All(s.soundPlayer.sources, source => Assert.True(source.mute));
    }

    [Fact]
    public void MuteTogglesTheSoundAndItsSpriteAndIsAppliedAtTheNextStart()
    {
        Scene s = Game.Start();
        Assert.Equal("sound_on", s.soundButton.button.normalSprite);
        s.Do("sound");
        Assert.Equal(0f, AudioListener.volume);
        // The mute flag is stored as an int, and 0 goes with the volume of 0 asserted just above,
        // meaning sound off.
        Assert.Equal(0, PlayerPrefs.GetInt("AudioMute"));
        Assert.Equal("sound_off", s.soundButton.button.normalSprite);

        // Starting again without clearing prefs reads the stored flag, so sound is already off and
        // the sprite shows it before any press.
        s = Game.Start(false);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("sound_off", s.soundButton.button.normalSprite);
        s.Do("sound");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("sound_on", s.soundButton.button.normalSprite);
    }

    [Fact]
    public void RateOpensTheAddressAndQuitSavesAndEnds()
    {
        Scene s = Game.Start();
        bool ended = false;
        // Application.quitting serves as the sign that the program ended; the handler only sets
        // the local flag.
        Application.quitting += () => ended = true;
        s.Do("rate");
        Assert.Contains("open http://127.0.0.1/rate", Game.Output.ToString());
        // With the platform switched to iPhone, the same command opens the iOS rate page instead.
        Application.platform = RuntimePlatform.IPhonePlayer;
        s.Do("rate");
        Assert.Contains("open http://127.0.0.1/rate-ios", Game.Output.ToString());
        // Quitting writes prefs to playerprefs.txt as key=value lines, so currency added just
        // before shows up there.
        s.shop.AddCurrency(7);
        s.Do("quit");
        Assert.True(ended);
        Assert.Contains("shopcurrency=7", File.ReadAllLines("playerprefs.txt"));
    }

    [Fact]
    public void NormalPlayPlaysThePlaylistInOrderFromTheFirstTrack()
    {
        // The playlist is replaced before Load so the music player starts on it. Each clip lasts
        // one second.
        Game.Start(beforeLoad: scene => scene.music.playlist = new[] { Game.Clip("a", 1), Game.Clip("b", 1), Game.Clip("c", 1) });
        // 3.1 seconds covers three whole clips plus the start of a fourth, so the list wraps back
        // to a.
        Engine.Run(3.1f);
        Assert.Equal(new[] { "a", "b", "c", "a" }, Game.Sounds());
    }

    [Fact]
    public void RandomPlayRerollsARepeatOnceAndAnEmptyPlaylistPlaysNothing()
    {
        Game.Start(beforeLoad: scene =>
        {
            scene.music.musicPlayerMode = MusicPlayerMode.RandomPlay;
            scene.music.playlist = new[] { Game.Clip("a", 0.001f), Game.Clip("b", 0.001f) };
        });
        // Millisecond clips let 20 simulated seconds play many tracks, enough to make a repeat
        // ratio meaningful.
        Engine.Run(20);
        string[] played = Game.Sounds();
        // Of two tracks a repeat comes half the time; after one reroll a quarter of the time.
        int repeats = played.Zip(played.Skip(1), (a, b) => a == b).Count(same => same);
        // The bound of 0.4 of all plays sits above the expected quarter but well below the half
        // that picking without a reroll would give.
        Assert.InRange(repeats, 0, played.Length * 0.4);

        // An empty playlist must neither fail nor play; after one second nothing was logged.
        Scene s = Game.Start(beforeLoad: scene => scene.music.playlist = new AudioClip[0]);
        Engine.Run(1);
        Assert.Empty(Game.Sounds());
    }

    [Fact]
    public void SoundsPlayByNameAndLoopOnTheSharedSourceOnNamedObjectsOrAfterADelay()
    {
        // The music is emptied so only the sounds played in this test reach the log.
        Scene s = Game.Start(beforeLoad: scene => scene.music.playlist = new AudioClip[0]);
        SoundPlayer player = s.soundPlayer;
        player.PlaySound(s.main.BoomSound);
        // A clip the player doesn't know by name logs a warning and plays nothing, so only boom is
        // logged.
        player.PlaySound(Game.Clip("missing", 1));
        Assert.Equal(new[] { "boom" }, Game.Sounds());
        Assert.Contains("warning: Can't find audioclip with name : missing", Game.Output.ToString());

        player.PlayLoopSound(s.main.BoomSound);
        // Passing a name creates a separate looping source on an object named LoopSoundObject_
        // plus that name. The unnamed call uses the shared loopSoundSource.
        player.PlayLoopSound(s.main.SharkDie, 0, "engine");
        AudioSource named = UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(a => a.gameObject.name == "LoopSoundObject_engine");
        Assert.True(player.loopSoundSource.isPlaying && player.loopSoundSource.loop);
        Assert.True(named.isPlaying && named.loop);
        // Pitch is checked on the shared source only, while volume is checked on both the shared
        // and the named source.
        player.SetLoopPitch(2);
        player.SetLoopVolume(0.5f);
        Assert.Equal(2f, player.loopSoundSource.pitch);
        Assert.Equal(0.5f, player.loopSoundSource.volume);
        Assert.Equal(0.5f, named.volume);
        player.StopLoopSound("engine");
        player.StopLoopSound();
        // Stopping by name destroys that object, which Unity shows by the reference comparing
        // equal to null once a frame has run.
        Engine.Run(0.1f);
        Assert.True(named == null);
        Assert.False(player.loopSoundSource.isPlaying);

        // With a delay of 1, the loop is not yet playing at 0.5 seconds but is by 1.1.
        player.PlayLoopSound(s.main.BoomSound, 1);
        Engine.Run(0.5f);
        Assert.False(player.loopSoundSource.isPlaying);
        Engine.Run(0.6f);
        Assert.True(player.loopSoundSource.isPlaying);
        player.MuteSounds(true);
        Assert.True(player.oneShotSoundsSource.mute && player.loopSoundSource.mute);
    }

    [Fact]
    public void AToastShowsItsTextFadesOutAndIsRemoved()
    {
        Game.Start();
        // SetText writes into the UILabel on the same object, so the label is added first.
        GameObject go = new GameObject("Toast");
        UILabel label = go.AddComponent<UILabel>();
        Toast toast = go.AddComponent<Toast>();
        toast.SetText("Saved");
        Assert.Equal("Saved", label.text);
        Engine.Run(0.5f);
        // At 0.5 seconds the alpha is near half. By 1.1 seconds the object has been destroyed.
        Assert.InRange(label.alpha, 0.4f, 0.6f);
        Engine.Run(0.6f);
        Assert.True(go == null);
    }

    [Fact]
    public void SecondsToTimeGivesMinutesSecondsAndHundredths()
    {
        // 125.5 seconds is 2 minutes, 5 seconds and 50 hundredths. Seconds are padded to two
        // digits and hundredths always take two.
        Assert.Equal("2:05.50", Helper.SecondsToTime(125.5f));
    }
}

/*
 * Covers a round of play: starting it, how enemies spawn and move, choosing a weapon, firing, the
 * spear, laser and rocket shots, the end of a round, the best score and the tilting background.
 * Each test starts a fresh scene and drives it with commands such as play, wait, a weapon name,
 * fire and hit. Collisions are simulated by sending OnTriggerEnter with a tagged collider from
 * Game.Wall. Real enemies carry the tag Enemy, which sets them apart from rocket markers tagged
 * Boom.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void PlayShowsTheGameStartsTheRoundAndEnemiesSpawn()
    {
        Scene s = Game.Start();
        s.Do("play");
        Assert.True(s.select.gameContainer.activeSelf);
        Assert.False(s.select.shopContainer.activeSelf);
        Assert.True(s.main.isStart);
        // Eight seconds is the top of the range the first spawn delay is held to in the next test,
        // so an enemy must exist by then.
        s.Do("wait 8");
        Assert.NotEmpty(Game.Enemies());
    }

    [Fact]
    public void EnemiesComeAfterTheDelaySwimTheirWayAndLeaveAtAShipDestroyer()
    {
        Scene s = Game.Start();
        s.Do("play");
        // The expected wait is the spawner's first delay plus one frame, bounded here to 3 to 8
        // seconds.
        float delay = s.spawner.spawnDelay + Engine.FrameTime;
        Assert.InRange(delay, 3f, 8f);
        float waited = 0;
        // Time is stepped one frame at a time so the first arrival is known to within a frame.
        while (Game.Enemies().Length == 0)
        {
            Engine.Run(Engine.FrameTime);
            waited += Engine.FrameTime;
        }
        // waited counts whole frames, so the arrival may come up to two frames before the expected
        // time.
        Assert.InRange(waited, delay - 2 * Engine.FrameTime, delay);
        // Later gaps: startDelayMax 8 less the one weapon owned.
        Assert.Equal(7f, s.spawner.spawnDelay);

        Enemy enemy = Game.Enemies().Single();
        // A new enemy starts at the spawner's position with scale 1 on x.
        Assert.Equal(s.spawner.transform.position, enemy.transform.position);
        Assert.Equal(1f, enemy.transform.localScale.x);
        s.Do("wait 1");
        // After one second its local x has moved to about 1, roughly one unit per second.
        Assert.InRange(enemy.transform.localPosition.x, 0.9f, 1.1f);

        // Reaching a ShipDestroyer removes the enemy without scoring, which is why the score stays
        // 0.
        enemy.gameObject.SendMessage("OnTriggerEnter", Game.Wall("ShipDestroyer"));
        Engine.Run(Engine.FrameTime);
        Assert.True(enemy == null);
        Assert.Equal(0, s.main.score);
    }

    [Fact]
    public void SelectingAWeaponShowsAndTintsItAndSetsTheDelay()
    {
        Scene s = Game.Start();
        s.shop.AddCurrency(100);
        s.Do("buy2");
        // Buying the second item unlocks the second weapon, so two are available and the third
        // weapon's button stays hidden.
        s.Do("yes");
        s.Do("play");
        Assert.Equal(2, s.main.countAvailableWeapons);
        Assert.False(s.weapons[2].gameObject.activeSelf);

        // After spear then triple, only triple is shown. The selected button is tinted green and
        // the others white, and triple sets a one-second action delay.
        s.Do("spear");
        s.Do("triple");
        Assert.True(s.weapons[1].weapon.activeSelf);
        Assert.False(s.weapons[0].weapon.activeSelf);
        Assert.Equal(Color.green, s.weapons[1].GetComponent<UI2DSprite>().color);
        Assert.Equal(Color.white, s.weapons[0].GetComponent<UI2DSprite>().color);
        Assert.Equal(1f, s.main.actionDelay);
    }

    [Fact]
    public void FiringShootsAtMostOncePerDelay()
    {
        Scene s = Game.Start();
        s.Do("play");
        s.Do("spear");
        s.Do("fire");
        Vector3 spawn = s.weapons[0].bulletSpawnPoint.position;
        // The bullet starts at the spawn point's x, and its y may already be up to 0.2 above the
        // spawn point.
        Vector3 shot = Game.Bullets().Single().transform.position;
        Assert.Equal(spawn.x, shot.x);
        Assert.InRange(shot.y, spawn.y, spawn.y + 0.2f);
        Assert.Equal("9", s.weapons[0].ammoCountLabel.text);
        Assert.Contains("shot", Game.Sounds());
        // The vibration can only be seen in the console output.
        Assert.Contains("vibrate", Game.Output.ToString());

        // A second fire at the same moment is blocked by the action delay. After one second a
        // second bullet appears.
        s.Do("fire");
        Assert.Single(Game.Bullets());
        s.Do("wait 1");
        s.Do("fire");
        Assert.Equal(2, Game.Bullets().Length);
    }

    [Fact]
    public void AnEmptyWeaponFiresNoBulletAndShowsNoAmmo()
    {
        Scene s = Game.Start();
        // Ammo is set before play so the weapon starts empty. Firing then shows the no-ammo label
        // with its alpha tween enabled and plays noammo.
        s.weapons[0].ammoCount = 0;
        s.Do("play");
        s.Do("spear");
        s.Do("fire");
        Assert.Empty(Game.Bullets());
        Assert.True(s.main.labelNoAmmo.activeSelf);
        Assert.True(s.main.labelNoAmmo.GetComponent<TweenAlpha>().enabled);
        Assert.Contains("noammo", Game.Sounds());
    }

    [Fact]
    public void ASpearKillsAnEnemyScoresAndIsUsedUp()
    {
        Scene s = Game.Start();
        Game.FireAtAnEnemy(s, "spear");
        Enemy enemy = Game.Enemies().First();
        // FireAtAnEnemy leaves one spear in flight, and hit makes it strike the first enemy.
        s.Do("hit");
        Assert.True(enemy.isDead);
        Assert.True(enemy.effect.activeSelf);
        Assert.False(enemy.GetComponent<BoxCollider>().enabled);
        Assert.True(enemy.sprDeadAnimation.enabled);
        Assert.False(enemy.sprAnimation.enabled);
        // A kill gives one coin and one point, shown on both the running and the end score labels,
        // and the spear is used up.
        Assert.Equal(1, s.shop.currency);
        Assert.Equal("1", s.bestScore.currentScoreLabel.text);
        Assert.Equal("1", s.bestScore.endScoreLabel.text);
        Assert.Contains("kill", Game.Sounds());
        Assert.Empty(Game.Bullets());

        // The dead enemy stays for its death animation and is gone within two seconds.
        s.Do("wait 2");
        Assert.True(enemy == null);
    }

    [Fact]
    public void ALaserGoesOnAfterAKillUntilATorpedDestroyer()
    {
        Scene s = Game.Start();
        // Unlocking the fourth list item lets the laser command select it.
        s.listItems[3].Unlock();
        Game.FireAtAnEnemy(s, "laser");
        s.Do("hit");
        Assert.Equal(1, s.main.score);
        // Unlike the spear, the laser is still there after the kill; only a TorpedDestroyer
        // removes it.
        Bullet laser = Game.Bullets().Single();

        laser.gameObject.SendMessage("OnTriggerEnter", Game.Wall("TorpedDestroyer"));
        Engine.Run(Engine.FrameTime);
        Assert.Empty(Game.Bullets());
    }

    [Fact]
    public void ARocketPassesEnemiesAndBlowsUpOnlyItsMarkerAtTheCrosshair()
    {
        Scene s = Game.Start();
        // Unlocking the third list item lets the rocket command select it.
        s.listItems[2].Unlock();
        Game.FireAtAnEnemy(s, "rocket");
        // Firing the rocket places a marker tagged Boom at the crosshair with scale 100, apart
        // from the real enemies.
        Enemy marker = UnityEngine.Object.FindObjectsOfType<Enemy>().Single(e => e.CompareTag("Boom"));
        Assert.Equal(s.main.crosshair.position, marker.transform.position);
        Assert.Equal(100f, marker.transform.localScale.x);

        Enemy enemy = Game.Enemies().First();
        // Touching a real enemy leaves that enemy alive. Only hit, which reaches the marker, blows
        // the rocket up.
        Game.Bullets().Single().gameObject.SendMessage("OnTriggerEnter", enemy.GetComponent<BoxCollider>());
        Assert.False(enemy.isDead);
        s.Do("hit");
        Assert.True(marker.isDead);
        // The marker's death scores nothing. After half a second both the marker and the rocket
        // are gone.
        Assert.Equal(0, s.main.score);
        Assert.Contains("boom", Game.Sounds());
        s.Do("wait 0.5");
        Assert.True(marker == null);
        Assert.Empty(Game.Bullets());
    }

    [Fact]
    public void TheRoundEndsThreeSecondsAfterTheLastWeaponRunsDry()
    {
        Scene s = Game.Start();
        // With one round in the only owned weapon, the hit leaves the last weapon empty.
        s.weapons[0].ammoCount = 1;
        Game.FireAtAnEnemy(s, "spear");
        s.Do("hit");
        // The end screen is still hidden at 2.9 seconds and shown by 3.1, which pins the delay to
        // three seconds within 0.2.
        s.Do("wait 2.9");
        Assert.False(s.main.endGameContainer.activeSelf);
        s.Do("wait 0.2");
        Assert.True(s.main.endGameContainer.activeSelf);
        Assert.Equal("1", s.bestScore.endScoreLabel.text);
        Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
        // Ending the round also saves the best score and stops time.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TheBestScoreShowsAtStartAndOnlyTheFirstGameSettingsStays()
    {
        Scene s = Game.Start();
        // SaveNewBestScore writes straight to prefs, and the restart then shows the value on the
        // best score label.
        GameSettings.SaveNewBestScore(5);
        Assert.Equal(5, PlayerPrefs.GetInt("BestScore"));
        s = Game.Restart(s);
        Assert.Equal("5", s.bestScore.bestScoreLabel.text);
        Assert.Equal(5, GameSettings.GetBestScore());
        // Saving a lower record leaves the best score at 5.
        s.bestScore.SaveRecords(4);
        Assert.Equal(5, GameSettings.GetBestScore());

        // A second GameSettings is destroyed after a frame, and Instance stays the one from the
        // scene.
        GameSettings second = new GameObject().AddComponent<GameSettings>();
        Engine.Run(Engine.FrameTime);
        Assert.True(second == null);
        Assert.Same(s.settings, GameSettings.Instance);
    }

    [Fact]
    public void TheBackgroundMovesAgainstTheTiltWithinItsBoundsDuringPlay()
    {
        Scene s = Game.Start();
        // The tilt is set before play starts.
        s.Do("tilt 0.5 -0.5");
        s.Do("play");
        s.Do("wait 0.1");
        // After 0.1 seconds x has moved to about -0.3, against the tilt's positive x, while y
        // stays 0 despite the tilt's y.
        Vector3 bg = s.background.transform.localPosition;
        Assert.InRange(bg.x, -0.4f, -0.2f);
        Assert.Equal(0f, bg.y);
        s.Do("wait 2");
        // Two seconds later x rests at -1, the edge of its bounds.
        Assert.Equal(-1f, s.background.transform.localPosition.x);
    }
}

/*
 * Checks the main menu, the scan that grants lives, enemy waves and their speed, touch and
 * keyboard movement, firing and the end of a round. Every test starts afresh through the Game
 * helpers.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Game;

public class GameTests
{
    [Fact]
    public void MainMenuShowsBestScoreMusicAndTermsUntilAccepted()
    {
        Start();
        PlayerPrefs.SetInt("Score", 7);
        // The best score is stored before the menu is loaded again, so the menu reads 7.
        Program.Start();
        Assert.Equal("BEST SCORE: 7", Text("BestScore"));
        Assert.True(Object.FindObjectOfType<GameWatcher>().musicAudio.isPlaying);
        Do("click Terms");
        Assert.Equal("http://www.promoapps.example/disclaimer.php", Application.openedURL);
        Do("click Accept");
        Assert.False(Shown("TermsPanel"));
        // Accepting is kept across a restart, so the terms panel stays hidden.
        Program.Start();
        Assert.False(Shown("TermsPanel"));
    }

    [Fact]
    public void NoLivesScanGrantsLivesAndStartsTheGame()
    {
        Start();
        Do("click Play");
        Assert.Equal("ScanScene", Scene);
        Do("scan Poster");
        Assert.Equal("MainScene", Scene);
        // Two lives are left once the game has started.
        Assert.Equal(2, PlayerPrefs.GetInt("lives"));
        Assert.True(Shown("IngamePanel") && Ship != null);
        Assert.Equal("SCORE: 0", Text("Score"));
    }

    [Fact]
    public void WavesSpawnInRangeAndWallsRemoveEnemies()
    {
        Start();
        Play();
        GameObject low = Spawn("Enemies/Enemy", 2.5f, -5.5f);
        while (Session.enemyCount == 0) Engine.Frame();
        Assert.True(low == null);
        Assert.Equal(0, Session.score);
        Vector3 p = GameObject.FindGameObjectWithTag("Enemy").transform.position;
        Assert.InRange(p.x, -2.5f, 2.5f);
        Assert.Equal(5.5f, p.y);
    }

    [Fact]
    public void EnemySpeedAndSpawnIntervalStepWithTheScoreUpToTheirCaps()
    {
        Start();
        Play();
        // Each case sets the score, then checks how far a fresh enemy falls in one second and the
        // spawn interval shown in the debug text; at 1000 both are at their caps.
        foreach (var (score, slowest, fastest, spawn) in new[] { (25, 1.6f, 2.2f, "1.8"), (1000, 2f, 5f, "0.5") })
        {
            Session.score = score;
            GameObject enemy = Spawn("Enemies/Enemy", 2f, 4f);
            Do("run 1");
            Assert.InRange(4f - enemy.transform.position.y, slowest, fastest);
            Do("run 2");
            Assert.Equal("Min Spawn: " + spawn, Text("Debug"));
        }
    }

    [Fact]
    public void TouchDragMovesTheShipByTheChangeOnly()
    {
        Start();
        Play();
        // One unit is 96 pixels on the 960-pixel-high screen with the default size 5. The first
        // drag starts away from the ship and leaves x at 0. The second starts on the ship and
        // moves 48 + 48 pixels across and 96 up, so x becomes 1 and y goes from -3.5 to -2.5.
        Do("touch began 100 144", "touch moved 196 144");
        Assert.Equal(0f, Ship.transform.position.x, 3);
        Do("touch began 270 144", "touch moved 318 240", "touch moved 366 240", "touch ended 366 240");
        Assert.Equal(1f, Ship.transform.position.x, 3);
        Assert.Equal(-2.5f, Ship.transform.position.y, 3);
        // A finger lifted while paused lets go of the ship.
        Do("touch began 366 240", "click Pause", "touch ended 366 240", "click Resume", "touch moved 462 240");
        Assert.Equal(1f, Ship.transform.position.x, 3);
    }

    [Fact]
    public void KeyboardAxesMoveTheShip()
    {
        Start(PlayerMovement.ControllerType.Keyboard);
        Play();
        // Half a second with the x axis at 1 carries the ship from 0 to about 2.5.
        Do("key 1 0", "run 0.5");
        Assert.InRange(Ship.transform.position.x, 2.4f, 2.6f);
    }

    [Fact]
    public void ShipFiresAndAKillScoresOnce()
    {
        Start();
        Play();
        // The enemy sits straight above the ship, so the ship's shots hit it within a second.
        Spawn("Enemies/Enemy", 0f, 0f);
        Do("run 1");
        Assert.Equal(1, Session.score);
        Assert.Equal(1, Count("Explosion"));
        Assert.Equal("SCORE: 1", Text("Score"));
    }

    [Fact]
    public void TwoHitsInOneFrameCountOneKill()
    {
        Start();
        Play();
        Spawn("Enemies/Enemy", 2f, 0f);
        // Two strong projectiles and a laser beam hit the same enemy in one frame, and it still
        // scores and explodes only once.
        for (int i = 0; i < 2; i++) Spawn("Prefabs/Projectile", 2f, 0f).GetComponent<ProjectileController>().damage = 20f;
        Spawn("LaserBeam", 2f, 0f);
        Do("run 0.1");
        Assert.Equal(1, Session.score);
        Assert.Equal(1, Count("Explosion"));
    }

    [Fact]
    public void AHitOnTheShipEndsTheGame()
    {
        Start();
        Play();
        // Two enemies on the ship in one frame end the game once.
        Spawn("Enemies/Enemy", 0f, -3.5f);
        // End places a second enemy on the ship in the same frame.
        End(3);
        Assert.True(Ship == null && Shown("EndMenu") && Shown("NewBestScore"));
        Assert.Equal("SCORE: 3", Text("EndScore"));
        Assert.Equal(3, PlayerPrefs.GetInt("Score"));
        // The default server cannot be reached, so an error is shown and Submit is not offered.
        Assert.Equal("Network not available", Text("Error"));
        Assert.False(Shown("Submit"));
        Do("click Replay");
        // A second 3 does not beat the stored best of 3, so NewBestScore stays hidden.
        End(3);
        Assert.False(Shown("NewBestScore"));
    }
}

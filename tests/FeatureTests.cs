/*
 * Plays whole features through the Game helpers. Each test resets with Start, enters a round with
 * Play, places prefabs with Spawn and drives time and buttons with typed commands. It then checks
 * the score, the panels shown and which objects are left. End puts an enemy on the ship, so the
 * tests use it to see whether a pickup kept the ship alive or the end menu appeared.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Game;

public class FeatureTests
{
    [Fact]
    public void ShieldSavesTheShipUntilItDrops()
    {
        Start();
        Play();
        // Placed at the ship's starting point, so the ship takes it within the first 0.1 s.
        GameObject shield = Spawn("Pickups/0", 0f, -3.5f);
        Do("run 0.1");
        Assert.True(shield == null);
        // With the shield on, the enemy on the ship is destroyed for a point instead of ending the
        // game, so the score goes from 0 to 1 and the ship stays.
        End(0);
        Assert.True(Ship != null && Shown("IngamePanel"));
        Assert.Equal(1, Session.score);
        // After 5 more seconds the shield has dropped, so the same End now brings up the end menu.
        Do("run 5");
        End(0);
        Assert.True(Shown("EndMenu"));
    }

    [Fact]
    public void DualCannonFiresTwoProjectilesUntilItWearsOff()
    {
        Start();
        Play();
        Spawn("Pickups/1", 0f, -3.5f);
        Do("run 0.6");
        // Shots at x 0 are skipped, leaving the first two side shots of the dual cannon, at -0.3
        // and 0.3 beside the ship at x 0.
        Assert.Equal(new[] { -0.3f, 0.3f }, Object.FindObjectsOfType<ProjectileController>().Select(p => p.transform.position.x).Where(x => x != 0f).Take(2));
        Do("run 5");
        Assert.IsType<Cannon>(Ship.GetComponent<PlayerWeapon>().curWeapon);
    }

    [Fact]
    public void LaserClearsEnemiesAndScoreAddsItsAmountAndUntouchedPickupsGo()
    {
        Start();
        Play();
        Spawn("Enemies/Enemy", 2f, -3f);
        Spawn("Pickups/2", 0f, -3.5f);
        Spawn("Pickups/3", 0f, -3.5f);
        GameObject untouched = Spawn("Pickups/0", 2f, 3f);
        Do("run 1");
        // Pickups/3 adds 5, as MusicAndSoundSwitches also shows, and the laser from Pickups/2
        // kills the enemy for 1 more, giving 6.
        Assert.Equal(6, Session.score);
        Assert.True(untouched != null);
        // The pickup at y 3 was never touched and is gone after 5 more seconds.
        Do("run 5");
        Assert.True(untouched == null);
    }

    [Fact]
    public void PauseFreezesTheGameAndResumeGoesOn()
    {
        Start();
        Play();
        GameObject enemy = Spawn("Enemies/Enemy", 2f, 4f);
        Do("click Pause", "run 5");
        // While paused, the enemy stays at y 4 and enemyCount stays 0.
        Assert.Equal(4f, enemy.transform.position.y);
        Assert.Equal(0, Session.enemyCount);
        Do("click Resume", "run 1");
        Assert.True(enemy.transform.position.y < 4f);
    }

    [Fact]
    public void OptionsCloseBackToTheMenuTheyCameFrom()
    {
        Start();
        Do("click Options", "click Close");
        Assert.True(Shown("MainMenu"));
        Play();
        Do("click Pause", "click Options", "click Close");
        Assert.True(Shown("PauseMenu"));
        Do("click Resume");
        End(0);
        Do("click Options", "click Close");
        Assert.True(Shown("EndMenu"));
        Do("click Menu", "click Options", "click Close");
        Assert.True(Shown("MainMenu"));
        // Exit only sets Application.quit, which the test reads back.
        Do("click Exit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void ReplayStartsANewGameAndClearsTheOldOne()
    {
        Start();
        Play();
        Spawn("Enemies/Enemy", 2f, 4f);
        Do("run 0.6", "click Pause", "click Replay");
        // Each game start spends a life: Play stores 3, the first round takes one and Replay
        // another, leaving 1.
        Assert.Equal(1, PlayerPrefs.GetInt("lives"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Empty(Object.FindObjectsOfType<ProjectileController>());
        // Replay was pressed from the pause menu, yet time runs at scale 1 again.
        Assert.True(Ship != null && Time.timeScale == 1f);
        Do("click Pause", "click Menu");
        Assert.True(Ship == null && Shown("MainMenu"));
    }

    [Fact]
    public void ShipChoiceWrapsKeepsItsIndexAndColour()
    {
        Start();
        Do("click Left");
        // Left wraps round to BlueShip2, and two presses of Right then land on index 1, which
        // survives the restart.
        Assert.Equal("BlueShip2", Object.FindObjectOfType<PlayerCustomization>().shipSlot.sprite.name);
        Do("click Right", "click Right", "click Red");
        Program.Start();
        Do("click Red");
        Assert.Equal(1, PlayerPrefs.GetInt("index"));
        Play();
        Assert.Equal("RedSmallShip1", Ship.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void MusicAndSoundSwitches()
    {
        Start();
        GameWatcher game = Object.FindObjectOfType<GameWatcher>();
        Do("click Options", "click Music");
        Assert.False(game.musicAudio.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Do("click Sound", "click Close");
        Play();
        // Music was switched off in the menu, so the game music stays silent until Music is turned
        // back on from the pause menu.
        Assert.False(game.gameAudio.isPlaying);
        Do("click Pause", "click Options", "click Music");
        Assert.True(game.gameAudio.isPlaying);
        Spawn("Pickups/3", 0f, -3.5f);
        Do("click Close", "click Resume", "run 0.1");
        Assert.Equal(5, Session.score);
        // Sound is still off, so the 5-point pickup leaves no PickupSound object behind.
        Assert.Equal(0, Count("PickupSound"));
    }
}

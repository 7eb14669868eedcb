using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

// The host's part: builds the scenes and prefabs as the editor would, with blank placeholder art.
public static class Scenes
{
    public static PlayerMovement.ControllerType controllerType;
    static GameObject rowPrefab;

    public static void Register()
    {
        BuildPrefabs();
        SceneManager.scenes["MainScene"] = BuildMain;
        SceneManager.scenes["ScanScene"] = BuildScan;
        SceneManager.scenes["LeaderboardScene"] = BuildLeaderboard;
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", float x = 0f, float y = 0f)
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0f);
        return g;
    }

    // A UI panel or badge: an object with a blank Image.
    static GameObject Panel(string name, Transform parent)
    {
        GameObject g = Make(name, parent);
        g.AddComponent<Image>();
        return g;
    }

    static Text Label(string name, Transform parent) => Make(name, parent).AddComponent<Text>();

    static GameObject Button(string name, Transform parent, params UnityAction[] onClick)
    {
        Button b = Make(name, parent).AddComponent<Button>();
        foreach (UnityAction call in onClick) b.onClick.AddListener(call);
        return b.gameObject;
    }

    static GameObject Box(string name, string tag, float x, float y, float width, float height, Transform parent = null)
    {
        GameObject g = Make(name, parent, tag, x, y);
        g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return g;
    }

    static GameObject Camera()
    {
        GameObject cam = Make("Main Camera", null, "MainCamera");
        cam.transform.position = new Vector3(0f, 0f, -10f);
        cam.AddComponent<Camera>();
        return cam;
    }

    static Sprite[] Ships(string name) => Enumerable.Range(0, 3).Select(i => new Sprite { name = name + i }).ToArray();

    static T Pickup<T>(int index, GameObject sound) where T : PickUp
    {
        GameObject g = Box(typeof(T).Name, "Untagged", 0f, 0f, 0.6f, 0.6f);
        g.AddComponent<Rigidbody2D>().gravityScale = 0.1f;
        T pickup = g.AddComponent<T>();
        pickup.spawnDuration = 5f;
        pickup.audioSFX = sound;
        Resources.Register("Pickups/" + index, g);
        return pickup;
    }

    static void BuildPrefabs()
    {
        GameObject projectile = Box("Projectile", "Projectile", 0f, 0f, 0.2f, 0.4f);
        projectile.AddComponent<ProjectileController>();
        projectile.GetComponent<Rigidbody2D>().gravityScale = 0f;
        Resources.Register("Prefabs/Projectile", projectile);

        GameObject sound = Make("PickupSound");
        sound.AddComponent<AudioSource>();
        Resources.Register("Prefabs/PickupSound", sound);

        GameObject explosion = Make("Explosion");
        explosion.AddComponent<SpriteRenderer>();
        Resources.Register("Global/explosion", explosion);

        WaveController waves = Make("WaveCreator").AddComponent<WaveController>();
        waves.minSpawnInterval = 2f;
        waves.maxSpawnInterval = 3f;
        waves.minSpawnX = -2.5f;
        waves.maxSpawnX = 2.5f;
        waves.spawnY = 5.5f;
        Resources.Register("Global/WaveCreator", waves.gameObject);

        GameObject enemy = Box("Enemy", "Enemy", 0f, 0f, 0.8f, 0.8f);
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<EnemyController>();
        Resources.Register("Enemies/Enemy", enemy);

        GameObject player = Make("Player", null, "Player");
        player.AddComponent<SpriteRenderer>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.controllerType = controllerType;
        movement.KeyboardSpeed = 5f;
        PlayerWatcher watcher = player.AddComponent<PlayerWatcher>();
        watcher.shieldObj = Make("Shield", player.transform);
        watcher.shieldObj.AddComponent<SpriteRenderer>();
        watcher.shieldObj.SetActive(false);
        watcher.colorFade = 0.5f;
        watcher.shieldColor = new Color(0f, 0.6f, 1f);
        watcher.endColor = new Color(0f, 0.6f, 1f, 0f);
        Cannon cannon = player.AddComponent<Cannon>();
        cannon.weaponTip = Make("Tip", player.transform, "Untagged", 0f, 0.6f).transform;
        cannon.projectile = projectile;
        cannon.fireRate = 0.5f;
        DualCannon dual = player.AddComponent<DualCannon>();
        dual.weaponTip = Make("LeftTip", player.transform, "Untagged", -0.3f, 0.6f).transform;
        dual.secondTip = Make("RightTip", player.transform, "Untagged", 0.3f, 0.6f).transform;
        dual.projectile = projectile;
        dual.fireRate = 0.5f;
        PlayerWeapon weapon = player.AddComponent<PlayerWeapon>();
        weapon.curWeapon = weapon.defaultWeapon = cannon;
        weapon.dualCannon = dual;
        Box("Body", "Player2", 0f, 0f, 0.8f, 0.8f, player.transform);
        Resources.Register("Global/Player", player);

        Pickup<Shield>(0, sound).duration = 5f;
        Pickup<CannonPickup>(1, sound).duration = 5f;
        Pickup<LaserPickup>(2, sound);
        Pickup<ScorePickup>(3, sound).amount = 5;

        GameObject laser = Box("LaserBeam", "LaserBeam", 0f, 0f, 6f, 0.5f);
        laser.AddComponent<PickupLaserBeam>();
        Resources.Register("LaserBeam", laser);

        BoardControl row = Make("Row").AddComponent<BoardControl>();
        row.numberTxt = Label("Number", row.transform);
        row.nameTxt = Label("Name", row.transform);
        row.scoreTxt = Label("Score", row.transform);
        row.trophyImage = Panel("Trophy", row.transform);
        rowPrefab = row.gameObject;
        Resources.Register("Prefabs/Row", rowPrefab);
    }

    static void BuildMain()
    {
        Camera();
        Make("EventSystem").AddComponent<EventSystem>();

        GameObject controller = Make("GameController", null, "GameController", 0f, -3.5f);
        GameWatcher game = controller.AddComponent<GameWatcher>();
        PlayerCustomization ships = controller.AddComponent<PlayerCustomization>();
        controller.AddComponent<PickupGenerator>().dropRate = 64;
        game.gameAudio = controller.AddComponent<AudioSource>();
        game.musicAudio = controller.AddComponent<AudioSource>();
        ships.blueShips = Ships("BlueShip");
        ships.blueSmallShips = Ships("BlueSmallShip");
        ships.greenShips = Ships("GreenShip");
        ships.greenSmallShips = Ships("GreenSmallShip");
        ships.redShips = Ships("RedShip");
        ships.redSmallShips = Ships("RedSmallShip");
        ships.orangeShips = Ships("OrangeShip");
        ships.orangeSmallShips = Ships("OrangeSmallShip");

        Transform canvas = Make("Canvas").transform;
        UnityAction options = () => game.ChangeMenuState((int)GameWatcher.UIState.optionsMenu);

        // The in-game panel's first child's first child is the new-best marker.
        Transform ingame = Panel("IngamePanel", canvas).transform;
        Panel("NewBest", Make("ScoreBox", ingame).transform);
        game.scoreTxt = Label("Score", ingame);
        Button("Pause", ingame, () => game.PauseGame(0f), () => game.ChangeMenuState((int)GameWatcher.UIState.pauseMenu));

        Transform pause = Panel("PauseMenu", canvas).transform;
        Button("Resume", pause, () => game.PauseGame(1f), () => game.ChangeMenuState((int)GameWatcher.UIState.ingamePanel));
        Button("Options", pause, options);
        Button("Replay", pause, game.ReplayClick);
        Button("Menu", pause, game.BackToMenu);

        Transform main = Panel("MainMenu", canvas).transform;
        game.txtHighScore = Label("BestScore", main);
        Button("Play", main, game.StartGame);
        Button("Options", main, options);
        Button("Leaderboard", main, game.LeaderboardClick);
        Button("Exit", main, game.exitClick);
        ships.shipSlot = Make("ShipSlot", main).AddComponent<Image>();
        Button("Left", main, ships.ChangeShipLeft);
        Button("Right", main, ships.ChangeShipRight);
        foreach (string color in new[] { "Blue", "Green", "Red", "Orange" }) Button(color, main, ships.ChangeColor);

        Transform settings = Panel("OptionsMenu", canvas).transform;
        Button("Music", settings, game.musicClick);
        Button("Sound", settings, game.soundClick);
        Button("Close", settings, game.CloseOptionClick);

        Transform end = Panel("EndMenu", canvas).transform;
        game.endGameScoreText = Label("EndScore", end);
        game.highScoreText = Panel("NewBestScore", end);
        Button("Options", end, options);
        game.scorePanel = Panel("ScorePanel", end);
        game.submitBtn = Button("Submit", game.scorePanel.transform, game.submitBtnClick);
        Button("Replay", game.scorePanel.transform, game.ReplayClick);
        Button("Menu", game.scorePanel.transform, game.BackToMenu);
        Button("Leaderboard", game.scorePanel.transform, game.LeaderboardClick);
        game.submitPanel = Panel("SubmitPanel", end);
        game.nameInput = Make("Name", game.submitPanel.transform).AddComponent<InputField>();
        game.phoneInput = Make("Phone", game.submitPanel.transform).AddComponent<InputField>();
        Button("Send", game.submitPanel.transform, game.submitBtnClick1);

        game.UIS = new[] { ingame, pause, main, settings, end }.Select(t => t.gameObject).ToArray();
        foreach (GameObject ui in game.UIS) ui.SetActive(ui == main.gameObject);

        game.busyPanel = Panel("BusyPanel", canvas);
        game.busyPanel.SetActive(false);
        game.errorTxt = Label("Error", canvas);
        game.debugTxt = Label("Debug", canvas);
        game.termsPanel = Panel("TermsPanel", canvas);
        Button("Accept", game.termsPanel.transform, game.acceptClick);
        Button("Terms", game.termsPanel.transform, game.termsClick);

        Box("TopWall", "Wall", 0f, 7.5f, 8f, 1f);
        Box("BottomWall", "Wall", 0f, -6.5f, 8f, 1f);
    }

    static void BuildScan()
    {
        Camera().AddComponent<BackgroundPlaneBehaviour>();
        GameObject cloud = Make("CloudRecognition");
        cloud.AddComponent<CloudRecoBehaviour>();
        cloud.AddComponent<ScanController>().lives = 3;
        Make("CylinderTarget").AddComponent<CylinderTargetBehaviour>();
    }

    static void BuildLeaderboard()
    {
        Camera();
        Make("EventSystem").AddComponent<EventSystem>();
        Transform canvas = Make("Canvas").transform;
        LeaderboardController board = canvas.gameObject.AddComponent<LeaderboardController>();
        board.rowPrefab = rowPrefab;
        board.list = Panel("List", canvas).transform;
        board.busyPanel = Panel("BusyPanel", canvas);
        board.busyPanel.SetActive(false);
        board.errorTxt = Label("Error", canvas);
        Button("Back", canvas, board.BackClick);
    }
}

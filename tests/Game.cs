/*
 * Helpers shared by the test classes. Start resets the game's static state, seeds Random with 1
 * and restarts the program. Do feeds typed command lines to Program.Do and fails the test on any
 * non-empty reply. Tests run one at a time because this state is static and shared between them.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scenes afresh and plays them through its typed commands.
static class Game
{
    /// <summary>
    /// With the default server address, the tests expect "Network not available".
    /// </summary>
    public static void Start(PlayerMovement.ControllerType control = PlayerMovement.ControllerType.TouchMove, string server = "http://127.0.0.1:1/")
    {
        Session.scanned = false;
        Time.timeScale = 1f;
        UnityEngine.Random.InitState(1);
        PlayerPrefs.DeleteAll();
        Web.baseURL = server;
        Scenes.controllerType = control;
        Program.Start();
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Assert.Equal("", Program.Do(line));
    }

    public static void Play()
    {
        // With three lives stored, click Play starts a round at once instead of opening the scan
        // scene.
        PlayerPrefs.SetInt("lives", 3);
        Do("click Play");
    }

    public static GameObject Spawn(string path, float x, float y) =>
        (GameObject)Object.Instantiate(Resources.Load(path), new Vector3(x, y, 0f), Quaternion.identity);

    public static GameObject Ship => GameObject.FindGameObjectWithTag("Player");
    public static string Scene => SceneManager.GetActiveScene().name;
    public static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);
    public static bool Shown(string name) => Count(name) > 0;
    public static string Text(string name) => Object.FindObjectsOfType<Text>().First(t => t.gameObject.name == name).text;

    // An enemy on the ship ends the game.
    public static void End(int score)
    {
        // The score is set first, so the end menu shows and stores this value.
        Session.score = score;
        Spawn("Enemies/Enemy", Ship.transform.position.x, Ship.transform.position.y);
        Do("run 0.1");
    }

    public static int FreePort()
    {
        // Port 0 lets the system choose a free port, which is read back and released for a
        // ScoreServer.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}

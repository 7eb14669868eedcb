using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
using Object = UnityEngine.Object;

// The host's part: runs the frame loop and reads typed commands, one a line.
public static class Program
{
    static void Main(string[] args)
    {
        Scenes.controllerType = args.Contains("--keyboard") ? PlayerMovement.ControllerType.Keyboard : PlayerMovement.ControllerType.TouchMove;
        Web.baseURL = args.FirstOrDefault(a => a.StartsWith("http")) ?? Web.baseURL;
        PlayerPrefs.path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        Start();
        Console.WriteLine("Commands: click BUTTON, type FIELD TEXT, run SECONDS, touch began|moved|ended X Y, key H V, scan TARGET, show, quit");
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null && line != "quit")
            Console.Write(Do(line));
        // The engine saves the settings when the application quits.
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainScene");
        Settle();
    }

    // One frame, and one more so that a scene loaded at its end has started.
    static void Settle()
    {
        Engine.Frame();
        Engine.Frame();
    }

    public static string Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "click":
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == w[1]);
                if (button == null) return "no button " + w[1] + " is shown\n";
                EventSystem.current.SetSelectedGameObject(button.gameObject);
                button.onClick.Invoke();
                break;
            case "type":
                InputField field = Object.FindObjectsOfType<InputField>().FirstOrDefault(f => f.gameObject.name == w[1]);
                if (field == null) return "no field " + w[1] + " is shown\n";
                field.text = string.Join(" ", w.Skip(2));
                return string.Empty;
            case "run":
                for (int i = (int)(float.Parse(w[1]) / Engine.frameTime); i > 2; i--) Engine.Frame();
                break;
            case "touch":
                Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(w[1], true), position = new Vector2(float.Parse(w[2]), float.Parse(w[3])) } };
                Engine.Frame();
                Input.touches = new Touch[0];
                return string.Empty;
            case "key":
                Input.axes["Horizontal"] = float.Parse(w[1]);
                Input.axes["Vertical"] = float.Parse(w[2]);
                return string.Empty;
            case "scan":
                CloudRecoAbstractBehaviour camera = Object.FindObjectOfType<CloudRecoAbstractBehaviour>();
                if (camera == null) return "no camera is scanning\n";
                camera.SeeTarget(w[1]);
                break;
            case "show":
                return Show();
            default:
                return "unknown command\n";
        }
        Settle();
        return string.Empty;
    }

    static string Show()
    {
        StringBuilder s = new StringBuilder();
        GameObject[] shown = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();
        GameWatcher game = Object.FindObjectOfType<GameWatcher>();
        string music = game == null ? "-" : game.gameAudio.isPlaying ? "game" : game.musicAudio.isPlaying ? "menu" : "off";
        s.AppendLine($"scene {SceneManager.GetActiveScene().name}{(Time.timeScale == 0f ? " (paused)" : "")}, lives {PlayerPrefs.GetInt("lives")}, best {PlayerPrefs.GetInt("Score")}, "
            + $"music {music} (setting {PlayerPrefs.GetInt("music", 1)}), sound setting {PlayerPrefs.GetInt("sound", 1)}, score {Session.score}");
        s.AppendLine("panels: " + string.Join(" ", shown.Select(g => g.GetComponent<Image>()).Where(i => i != null)
            .Select(i => i.gameObject.name + (i.sprite == null ? "" : "(" + i.sprite.name + ")"))));
        s.AppendLine("buttons: " + string.Join(" ", shown.Where(g => g.GetComponent<Button>() != null).Select(g => g.name)));
        foreach (GameObject g in shown)
        {
            string text = g.GetComponent<Text>()?.text ?? g.GetComponent<InputField>()?.text;
            if (!string.IsNullOrEmpty(text)) s.AppendLine($"  {g.name}: {text}");
        }
        GameObject ship = GameObject.FindGameObjectWithTag("Player");
        if (ship != null)
        {
            PlayerWatcher watcher = ship.GetComponent<PlayerWatcher>();
            s.AppendLine($"ship {ship.transform.position} screen {UnityEngine.Camera.main.WorldToScreenPoint(ship.transform.position)} {ship.GetComponent<SpriteRenderer>().sprite?.name}, "
                + $"weapon {ship.GetComponent<PlayerWeapon>().curWeapon.GetType().Name}, shield {(watcher.shieldIsActive ? "up" : "down")}");
        }
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) s.AppendLine("enemy " + enemy.transform.position);
        foreach (PickUp pickup in Object.FindObjectsOfType<PickUp>()) s.AppendLine($"pickup {pickup.GetType().Name} {pickup.transform.position}");
        foreach (GameObject laser in GameObject.FindGameObjectsWithTag("LaserBeam")) s.AppendLine("laser beam " + laser.transform.position);
        s.AppendLine("projectiles " + Object.FindObjectsOfType<ProjectileController>().Length);
        return s.ToString();
    }
}

/*
 * Runs the menus and each round: it shows one UI panel at a time, keeps the session score and the
 * stored best score, and sends final scores to a web service. StartGame spends a stored life,
 * creates the wave controller and the player, and resets the score. Enemies and score pickups then
 * feed UpdateScore, and an enemy reaching the unshielded player ends the round through EndGame.
 * EndGame asks the server for the lowest listed score, and getLowestScoreReturn shows the submit
 * button only when the round beats it. The submit form then posts through submitBtnClick1, and
 * addScoreReturn shows the outcome.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.SceneManagement;

public class GameWatcher : MonoBehaviour
{
    [Tooltip("UI text for Ingame score text display")]
    public Text scoreTxt;
    [Tooltip("UI text for MainMenu HighScore display")]
    public Text txtHighScore;
    public Text endGameScoreText;
    public Text debugTxt;

    public GameObject highScoreText;
    public GameObject busyPanel;
    public Text errorTxt;
    public GameObject scorePanel;
    public GameObject submitPanel;
    public GameObject submitBtn;
    public InputField nameInput, phoneInput;
    public GameObject termsPanel;

    //All UIs need to be here, in same order as enumeration UIState!
    [Tooltip("All UIs GameObjects, in same order as enmu UIState")]
    public GameObject[] UIS;

    public AudioSource gameAudio, musicAudio;

    /// <summary>
    /// Values double as indexes into UIS, so ChangeMenuState(2) shows UIS[2], the main menu panel.
    /// </summary>
    public enum UIState
    {
        ingamePanel,
        pauseMenu,
        mainMenu,
        optionsMenu,
        endMenu
    }

    /// <summary>
    /// inGame and gameOver together tell CloseOptionClick and musicClick which state the game is
    /// in. gameOver also makes a repeated EndGame call return early.
    /// </summary>
    public bool inGame;
    bool gameOver;
    UIState currentUIstate;

    [HideInInspector]
    public GameObject player;
    GameObject waveCreator;

    /// <summary>
    /// Cached best score, refreshed only by LoadHighScore; UpdateScore and EndGame compare the
    /// session score against it.
    /// </summary>
    int hScore;
    HighScore highScore = new HighScore();

    // Use this for initialization
    void Start()
    {
        LoadHighScore();
        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            musicAudio.Play();
        }

        // The round starts at once and the flag is cleared, so it triggers a start only once.
        if (Session.scanned)
        {
            Session.scanned = false;
            StartGame();
        }

        scorePanel.SetActive(false);
        submitPanel.SetActive(false);
        
        // The terms panel reappears at every start until acceptClick has stored accept = 1.
        if(PlayerPrefs.GetInt("accept", 0) == 1)
        {
            termsPanel.SetActive(false);
        }
        else
        {
            termsPanel.SetActive(true);
        }

    }

    public void StartGame()
    {
        // With no stored lives, or none left, the scanning scene is loaded and no round starts.
        if (!PlayerPrefs.HasKey("lives"))
        {
            busyPanel.SetActive(true);

            SceneManager.LoadScene("ScanScene");
            return;
        }
        else if (PlayerPrefs.GetInt("lives") <= 0)
        {
            busyPanel.SetActive(true);

            SceneManager.LoadScene("ScanScene");
            return;
        }

        // One life is spent per round, replays included: 3 stored lives allow three rounds, and
        // the fourth start loads the scan scene.
        PlayerPrefs.SetInt("lives", PlayerPrefs.GetInt("lives") -1);
        PlayerPrefs.Save();

        Debug.Log(PlayerPrefs.GetInt("lives"));

        waveCreator = Instantiate(Resources.Load("Global/WaveCreator"), transform.position, Quaternion.identity) as GameObject;
        waveCreator.GetComponent<WaveController>().debugTxt = debugTxt;
        ChangeMenuState((int)UIState.ingamePanel);
        SpawnPlayer();

        //Reset Score/Enemy Count on new game scene
        Session.score = 0;
        Session.enemyCount = 0;

        // With reset set, this also refreshes the score text and the in-game marker.
        UpdateScore(0, true);

        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            musicAudio.Stop();
            gameAudio.Play();
        }

        inGame = true;
        gameOver = false;
        errorTxt.text = string.Empty;
    }

    //Change the Current Menu
    public void ChangeMenuState(int menuIndex)
    {
        errorTxt.text = string.Empty;
        // menuIndex must be a valid UIS index, since RepaintUI uses it directly; any error message
        // is cleared on every panel change.
        currentUIstate = (UIState)menuIndex;
        RepaintUI();
    }

    //Disable all UIS except for current UI with currentUIstate index
    void RepaintUI()
    {
        int i;
        for (i = 0; i < UIS.Length; i++)
        {
            UIS[i].SetActive(false);
        }

        UIS[(int)currentUIstate].SetActive(true);
    }

    //End the game
    public void EndGame()
    {
        // Two enemies may hit in the same frame; the game ends once.
        if (gameOver)
            return;

        ChangeMenuState((int)UIState.endMenu);

        // This check runs before the save below refreshes hScore, so it compares against the best
        // score from before this round.
        if (Session.score > hScore)
        {
            highScoreText.SetActive(true);
        }
        else
        {
            highScoreText.SetActive(false);
        }

        Instantiate(Resources.Load("Global/explosion"), player.transform.position, Quaternion.identity);
        Destroy(player);
        // StopWaves(true) also removes every remaining enemy and destroys the wave controller.
        waveCreator.GetComponent<WaveController>().StopWaves(true);
        endGameScoreText.text = "SCORE: " + Session.score;

        if (hScore < Session.score)
        {
            highScore.SetScore(Session.score);
            LoadHighScore();
        }

        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            gameAudio.Stop();
            musicAudio.Play();
        }

        // The busy panel stays up and the submit button stays hidden until the lowest-score reply
        // is handled.
        busyPanel.SetActive(true);
        submitPanel.SetActive(false);
        scorePanel.SetActive(true);
        submitBtn.SetActive(false);
        inGame = false;
        gameOver = true;

        sGetLowestScore data = new sGetLowestScore(Web.getID());
        string jsonstring = JsonMapper.ToJson(data);

        // The last two arguments name this object and getLowestScoreReturn as the target for the
        // reply.
        StartCoroutine(Web.WebServiceCall(jsonstring, "getLowestScore2d.php", gameObject, "getLowestScoreReturn"));
    }

    public void getLowestScoreReturn(string json)
    {
        busyPanel.SetActive(false);
        errorTxt.text = string.Empty;

        // The literal "error" marks a failed request; any other reply is parsed as JSON.
        if (json.Equals("error"))
        {
            errorTxt.text = "Network not available";
            return;
        }

        try
        {
            JsonData j = JsonMapper.ToObject(json);

            // success is compared as lower-cased text, so "True" and "true" both count.
            if (j["success"].ToString().ToLower().Equals("true"))
            {
                int score = int.Parse(j["score"].ToString());

                // Strictly greater: a score of 40 against a lowest listed score of 40 gets no
                // submit button.
                if(Session.score > score)
                {
                    submitBtn.SetActive(true);
                }
            }
            else
            {
                errorTxt.text = "Network not available";
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            errorTxt.text = "Network not available";
        }
    }

    public void submitBtnClick()
    {
        scorePanel.SetActive(false);
        submitPanel.SetActive(true);
        nameInput.text = string.Empty;
        phoneInput.text = string.Empty;
    }

    public void submitBtnClick1()
    {
        // Only empty text is rejected; a name or phone made of spaces passes.
        if (nameInput.text.Equals(string.Empty))
        {
            errorTxt.text = "Name is mandatory";
           
        }
        else if (phoneInput.text.Equals(string.Empty))
        {
            errorTxt.text = "Phone number is mandatory";

        }
        else
        {
            busyPanel.SetActive(true);

            djSubmitScore score = new djSubmitScore(Web.getID(), nameInput.text, phoneInput.text, Session.score);
            string jsonstring = JsonMapper.ToJson(score);

            StartCoroutine(Web.WebServiceCall(jsonstring, "addScore2d.php", gameObject, "addScoreReturn"));
        }
    }

    public void addScoreReturn(string json)
    {
        // The form closes and the submit button hides whatever the reply, so each round offers one
        // submission.
        busyPanel.SetActive(false);
        submitBtn.SetActive(false);
        submitPanel.SetActive(false);
        scorePanel.SetActive(true);
        errorTxt.text = string.Empty;

        if (json.Equals("error"))
        {
            errorTxt.text = "Network not available";
            return;
        }

        try
        {
            JsonData j = JsonMapper.ToObject(json);

            if (j["success"].ToString().ToLower().Equals("true"))
            {
                errorTxt.text = "SCORE SUBMITTED";
            }
            else
            {
                errorTxt.text = "Network not available";
            }
        }
        catch(System.Exception e)
        {
            Debug.Log(e.Message);
            errorTxt.text = "Network not available";
        }

        
    }

    /// <summary>
    /// Clears the round (player, wave controller with its enemies, live projectiles), restores
    /// normal time, then starts a new round, which spends a life.
    /// </summary>
    public void ReplayClick()
    {
        //Destroy the player
        Destroy(player);

        if (waveCreator != null)
        {
            waveCreator.GetComponent<WaveController>().StopWaves(true);
        }

        ProjectileController[] projectiles = FindObjectsOfType<ProjectileController>();
        foreach (ProjectileController p in projectiles)
        {
            Destroy(p.gameObject);
        }

        PauseGame(1f);
        StartGame();
    }

    //Back to main Menu, cleaning everything up, from the try again button
    public void BackToMenu()
    {
        // Unlike ReplayClick, this leaves projectiles in place.
        PauseGame(1f);
        ChangeMenuState((int)UIState.mainMenu);

        Destroy(player);

        if (waveCreator != null)
        {
            waveCreator.GetComponent<WaveController>().StopWaves(true);
        }

        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            gameAudio.Stop();
            musicAudio.Play();
        }

        inGame = false;
        gameOver = false;
    }

    //Update the in-game text score
    public void UpdateScore(int incomingScore, bool reset)
    {
        // reset ignores incomingScore and sets 0; otherwise a score of 5 with incomingScore 1
        // becomes 6.
        if (reset)
        {
            Session.score = 0;
        }
        else
        {
            Session.score = Session.score + incomingScore;
        }

        // The in-game panel's first grandchild is shown only while the score exceeds the best
        // score, so the panel's child order must keep that object first.
        if (hScore < Session.score)
        {
            UIS[(int)UIState.ingamePanel].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            UIS[(int)UIState.ingamePanel].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }

        scoreTxt.text = "SCORE: " + Session.score;
    }

    //Load High Score and lit it on the main menu
    public void LoadHighScore()
    {
        hScore = highScore.GetScore();
        txtHighScore.text = "BEST SCORE: " + hScore;
    }

    //Spawn the player in his current life circle
    public void SpawnPlayer()
    {
        //Passing in the ship color from sprite renderer sprite
        player = Instantiate(Resources.Load("Global/Player"), transform.position, Quaternion.identity) as GameObject;
        player.GetComponent<SpriteRenderer>().sprite = GetComponent<PlayerCustomization>().curShip;
    }

    //Pause or Stop the game
    public void PauseGame(float pauseTime)
    {
        // Sets Unity's global time scale: 0 freezes physics and deltaTime-based motion, 1 is
        // normal speed.
        Time.timeScale = pauseTime;
    }

    //Controls where to go back after options menu was closed, depending on ingame or not
    public void CloseOptionClick()
    {
        // gameOver is checked before inGame, so options opened from the end screen return there.
        if (gameOver)
        {
            ChangeMenuState((int)UIState.endMenu);
        }
        else if (inGame)
        {
            ChangeMenuState((int)UIState.pauseMenu);
        }
        else
        {
            ChangeMenuState((int)UIState.mainMenu);
        }
    }

    //Options switch: flips the music setting, stopping the music or starting the one for the state
    public void musicClick()
    {
        // Turning music off stops both tracks; turning it on starts game music during a round and
        // menu music otherwise.
        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            PlayerPrefs.SetInt("music", 0);
            gameAudio.Stop();
            musicAudio.Stop();
        }
        else
        {
            PlayerPrefs.SetInt("music", 1);
            if (inGame)
            {
                gameAudio.Play();
            }
            else
            {
                musicAudio.Play();
            }
        }
        PlayerPrefs.Save();
    }

    //Options switch: flips the sound effects setting
    public void soundClick()
    {
        // Flips 1 and 0; an unset key counts as 1, so the first click turns sound effects off.
        PlayerPrefs.SetInt("sound", PlayerPrefs.GetInt("sound", 1) == 1 ? 0 : 1);
        PlayerPrefs.Save();
    }

    public void LeaderboardClick()
    {
        busyPanel.SetActive(true);
        SceneManager.LoadScene("LeaderboardScene");
    }

    public void exitClick()
    {
        Application.Quit();
    }

    public void termsClick()
    {
        Application.OpenURL("http://www.promoapps.example/disclaimer.php");
    }

    public void acceptClick()
    {
        // Stored, so Start keeps the terms panel hidden on later launches.
        PlayerPrefs.SetInt("accept", 1);
        PlayerPrefs.Save();

        termsPanel.SetActive(false);
    }
}

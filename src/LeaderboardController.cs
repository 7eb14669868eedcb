using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.SceneManagement;

/// <summary>
/// Lists the server's best scores, one BoardControl row each, best first.
/// </summary>
public class LeaderboardController : MonoBehaviour
{
    public GameObject busyPanel;
    public Text errorTxt;
    [Tooltip("Row prefab with a BoardControl")]
    public GameObject rowPrefab;
    [Tooltip("Parent of the rows")]
    public Transform list;

    void Start()
    {
        busyPanel.SetActive(true);
        errorTxt.text = string.Empty;

        string jsonstring = JsonMapper.ToJson(new sGetLowestScore(Web.getID()));
        StartCoroutine(Web.WebServiceCall(jsonstring, "getScores2d.php", gameObject, "getScoresReturn"));
    }

    public void getScoresReturn(string json)
    {
        busyPanel.SetActive(false);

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
                JsonData scores = j["scores"];
                for (int i = 0; i < scores.Count; i++)
                {
                    GameObject row = Instantiate(rowPrefab, list) as GameObject;
                    BoardControl board = row.GetComponent<BoardControl>();
                    board.numberTxt.text = (i + 1).ToString();
                    board.nameTxt.text = scores[i]["name"].ToString();
                    board.scoreTxt.text = scores[i]["score"].ToString();
                    // Only the first place shows the trophy.
                    board.trophyImage.SetActive(i == 0);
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

    public void BackClick()
    {
        SceneManager.LoadScene("MainScene");
    }
}

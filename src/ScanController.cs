using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

/// <summary>
/// Handler of the scan scene: a recognised target grants lives and returns to the main scene,
/// where the game starts at once.
/// </summary>
public class ScanController : MonoBehaviour, ICloudRecoEventHandler
{
    [Tooltip("Lives granted by a recognised target")]
    public int lives = 3;

    void Start()
    {
        FindObjectOfType<CloudRecoBehaviour>().RegisterEventHandler(this);
    }

    public void OnNewSearchResult(TargetSearchResult targetSearchResult)
    {
        Debug.Log("Target found: " + targetSearchResult.TargetName);

        PlayerPrefs.SetInt("lives", lives);
        PlayerPrefs.Save();

        Session.scanned = true;
        SceneManager.LoadScene("MainScene");
    }
}

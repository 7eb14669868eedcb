using UnityEngine;

/// <summary>
/// The best score is stored in PlayerPrefs under the key "Score". Reading it for the first time
/// creates it as 0.
/// </summary>
public class HighScore
{
    public int GetScore()
    {
        // Check if there is any score value previously stored
        if (!PlayerPrefs.HasKey("Score"))
        {
            PlayerPrefs.SetInt("Score", 0);
        }

        return PlayerPrefs.GetInt("Score");
    }

    public  void SetScore(int value)
    {
        // This is not saved explicitly. It persists when PlayerPrefs next saves or the app quits
        // normally.
        PlayerPrefs.SetInt("Score", value);
    }
}

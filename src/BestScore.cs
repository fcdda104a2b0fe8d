/*
 * Shows the saved best score and the running score on UI labels, and writes a new record to
 * PlayerPrefs at game over. Awake reads the saved value before Start puts it on the best label.
 */
using UnityEngine;

public class BestScore : MonoBehaviour
{
    public static BestScore Instance;

    [Header("ScoreLabels")]
    public UILabel bestScoreLabel;
    public UILabel currentScoreLabel;
    public UILabel endScoreLabel;

    private int bestScore;

    void Awake()
    {
        Instance = this;

        bestScore = PlayerPrefs.GetInt("BestScore", 0);
    }

    void Start()
    {
        UpdateBestScore();
    }
	
    void UpdateBestScore ()
    {
        if (bestScoreLabel != null)
        {
            bestScoreLabel.text = bestScore.ToString();
        }
    }

    /// <summary>
    /// Writes the same score to both the in-game label and the end-screen label; a null label is
    /// skipped.
    /// </summary>
    public void UpdateCurrentScore (int currentScore)
    {
        if(currentScoreLabel)
        {
            currentScoreLabel.text = currentScore.ToString();
        }
        if(endScoreLabel)
        {
            endScoreLabel.text = currentScore.ToString();
        }

    }

    public void SaveRecords (int currentScore)
    {
        // Ties also write. The bestScore field and its label keep the value read in Awake, and
        // only PlayerPrefs changes here.
        if(currentScore >= bestScore)
        {
            PlayerPrefs.SetInt("BestScore", currentScore);
        }
    }
}

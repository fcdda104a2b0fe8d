/*
 * Keeps static game settings, including a best score cached from PlayerPrefs under
 * bestScoreSaveKey. With dontDestroy set, the first instance persists across scene loads and later
 * copies destroy themselves.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
    public static GameSettings Instance;
	public static string bestScoreSaveKey = "BestScore";
    public static int bestScore;

    public static bool isGameStarted;

    public bool dontDestroy = true;

    void Awake()
    {
        if (dontDestroy)
        {
            if (Instance != null)
            {
                // Awake still goes on to refresh the static bestScore for this copy.
                Destroy(gameObject);
            }
            else
            {
                Instance = this;
                DontDestroyOnLoad(this);
            }
        }
        else
        {
            Instance = this;
        }

        bestScore = GetBestScore();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public static int GetBestScore ()
    {
        // PlayerPrefs returns 0 when the key has never been written.
        return PlayerPrefs.GetInt(bestScoreSaveKey);
    }

    public static void SaveNewBestScore (int value)
    {
        // No comparison is made; any value overwrites both the cache and the stored record.
        bestScore = value;
        PlayerPrefs.SetInt(bestScoreSaveKey, value);
    }
}

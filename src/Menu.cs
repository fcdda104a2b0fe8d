using UnityEngine;

public class Menu : MonoBehaviour {

    public static Menu Instance;
    public MenuType menuType;
    public MenuState state;
    public GameObject gameMenuButton;
    public GameObject gameMenu;
    public GameObject winMenu;
    public GameObject looseMenu;

    private bool audioMuted = false;
    private int audioVol = 1;

    void Awake ()
    {
        Instance = this;

        // Stored as 1 for sound on and 0 for muted, with a default of 1. The value goes straight
        // to AudioListener.volume.
        audioVol = PlayerPrefs.GetInt("AudioMute", 1);
        AudioListener.volume = audioVol;

        if (audioVol == 0)
        {
            audioMuted = true;
        }
        else
        {
            audioMuted = false;
        }

        Time.timeScale = 1;

        // The scene name picks the starting state. Other scenes keep the value set in the
        // inspector.
        if (Application.loadedLevelName == "game")
        {
            state = MenuState.Game;
        }
        else if(Application.loadedLevelName == "menu")
        {
            state = MenuState.MainMenu;
        }

        // Keeps the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    { 

    }

    /// <summary>
    /// Only a GameMenu instance reacts to state. GameOver and Win just set state, and the panels
    /// appear here on the next frame.
    /// </summary>
    void Update()
    {
        if(menuType == MenuType.GameMenu)
        {
            switch(state)
            {
                // These run every frame while the state holds. The lose branch keeps re-freezing
                // time and muting SoundPlayer sources.
                case MenuState.WinMenu:
                    ShowWinMenu();
                    break;
                case MenuState.LooseMenu:
                    ShowLooseMenu();
                    break;
                case MenuState.PauseGame:
                    break;
                case MenuState.Game:
                    break;
            }

            // Ducks volume to 0.3 while any menu state is active and restores the saved level in
            // Game. When muted, the volume stays 0.
            if(!audioMuted)
            {
                if (state != MenuState.Game)
                {
                    AudioListener.volume = 0.3f;
                }
                else
                {
                    AudioListener.volume = audioVol;
                }                   
            }   
        }
    }

    public void MuteSound ()
    {
        audioMuted = !audioMuted;

        // Maps the toggle to 0 or 1. The value is applied at once and saved with an explicit
        // PlayerPrefs.Save.
        audioVol = audioMuted ? 0 : 1;

        AudioListener.volume = audioVol;

        PlayerPrefs.SetInt("AudioMute", audioVol);
        PlayerPrefs.Save();
    }

    public void QuitGame ()
    {
        Application.Quit();
    }

    public void ShowGameMenu ()
    {
        state = MenuState.PauseGame;
        // CloseGameMenu sets timeScale back to 1.
        Time.timeScale = 0;
        gameMenu.SetActive(true);
        gameMenuButton.SetActive(false);
    }

    void ShowWinMenu ()
    {
        winMenu.SetActive(true);
        gameMenuButton.SetActive(false);
    }

    void ShowLooseMenu()
    {
        Time.timeScale = 0;
        looseMenu.SetActive(true);
        SoundPlayer.Instance.MuteSounds(true);
        gameMenuButton.SetActive(false);
    }

    void CloseAllMenu ()
    {
        winMenu.SetActive(false);
        looseMenu.SetActive(false);
        gameMenu.SetActive(false);
        Time.timeScale = 1;
    }

    public void CloseGameMenu ()
    {
        state = MenuState.Game;
        Time.timeScale = 1;
        gameMenu.SetActive(false);
        gameMenuButton.SetActive(true);
    }

    public void GameOver()
    {
        state = MenuState.LooseMenu;
    }

    public void Win()
    {
        state = MenuState.WinMenu;
    }
}

/*
 * Runs a round while isStart is true, which Select sets when the shop closes. It paces shots with
 * a cooldown and ends the game three seconds after no weapons remain. A kill raises the score,
 * updates labels, adds one shop coin and plays a sound.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    public static Main Instance;
    /// <summary>
    /// Zero starts the end-of-game countdown; -1 marks the game as already over.
    /// </summary>
    public int countAvailableWeapons = 0;

    [Header("Weapon")]
    public Weapon currentWeapon;

    [Header("Game Labels")]
    public GameObject labelNoAmmo;

    [Header("Action Delay")]
    public bool canShoot;
    public float actionDelay = 1f;
    private float actionTimer;
    private float endGameTimer = 3;

    [Header("Game Over")]
    public GameObject endGameContainer;

    [Header("Game Sounds")]
    public AudioClip SharkDie;
    public AudioClip BoomSound;

    [Header("Score")]
    public int score;

    [Header("Other")]
    public bool isStart;
    public Transform crosshair;

    void Awake()
    {
        Instance = this;

        isStart = false;
    }

    void Start()
    {
        Time.timeScale = 1;
    }
    
    void Update()
    {
        if (isStart)
        {
            CheckAction();
            EndGameConditions();
        }
    }

    public void Shooting()
    {
        if (currentWeapon != null && canShoot)
        {
            currentWeapon.Shot(labelNoAmmo);
            // Clearing canShoot starts the cooldown that CheckAction ends.
            canShoot = false;
        }
    }

    void CheckAction ()
    {
        if(!canShoot)
        {
            // actionTimer starts at 0, so the first cooldown lasts one frame. After that each one
            // lasts actionDelay, about 1 s with the default.
            actionTimer -= Time.deltaTime;
            if(actionTimer <= 0)
            {
                canShoot = true;
                actionTimer = actionDelay;
            }
        }
    }

    void EndGameConditions ()
    {
        if(countAvailableWeapons == 0)
        {
            // The 3 s countdown is never reset, so it runs once per scene load.
            endGameTimer -= Time.deltaTime;

            if(endGameTimer <= 0)
            {
                GameOver();
                // The -1 keeps the == 0 check from matching again.
                countAvailableWeapons = -1;
            }
        }
    }

    void GameOver ()
    {
        endGameContainer.SetActive(true);
        BestScore.Instance.SaveRecords(score);
        isStart = false;

        // Freezes every movement that scales by Time.deltaTime: bullets, enemies, spawning.
        Time.timeScale = 0;
    }

    public void IncreaseKills()
    {
        score++;
        BestScore.Instance.UpdateCurrentScore(score);
        ShopController.Instance.AddCurrency(1);
        SoundPlayer.Instance.PlaySound(SharkDie);
    }
}

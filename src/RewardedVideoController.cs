/*
 * Connects shop items to a rewarded video ad. It keeps at most one lock item and one time-based
 * item, each subscribed to AdMob.OnRewardedVideoShown. Each dialog's "yes" drops the other
 * subscription before showing the video, so only the intended item responds. It turns itself off
 * when AdMob exists without reward-based video, and raises a static load event in Start.
 */
using UnityEngine;

public class RewardedVideoController : MonoBehaviour
{
    public static RewardedVideoController Instance;
    public delegate void RVLoadedEvent ();
    /// <summary>
    /// Raised once in Start, if there are subscribers.
    /// </summary>
    public static event RVLoadedEvent OnRewardedVideoControllerLoad;

    public bool clearPrefsOnStart;

    public int videoRewardAmount = 300;

    public ShopListItem currentLockItem;
    public TimeBasedItem currentTimeBasedItem;

    public GameObject lockUI;
    public GameObject lockDialogUI;
    public GameObject rewardDialogUI;
    public UILabel rewardAmountLabel;

    public AudioClip successSound;
    public AudioClip denySound;
    public AudioSource aSource;

    /// <summary>
    /// Adds videoRewardAmount coins, which Select sets to 100 per available item.
    /// </summary>
    public void VideoReward()
    {
        ShopController.Instance.AddCurrency(videoRewardAmount);
    }

    void Awake()
    {
        Instance = this;

        // Uses the inspector value for now. Select.GameSettings later replaces both the amount and
        // this text.
        rewardAmountLabel.text = "+" + videoRewardAmount;

        CheckForVideoAds();
        InitAudioSource();
    }

	void Start ()
    {
        if(OnRewardedVideoControllerLoad != null)
        {
            OnRewardedVideoControllerLoad();
        }
    }
    
    void Update()
    {
    }

    void CheckForVideoAds()
    {
        // Deactivating in Awake means Start never runs, so OnRewardedVideoControllerLoad is not
        // raised.
        if(AdMob.Instance != null && !AdMob.Instance.useRewardBasedVideo)
        {
            this.gameObject.SetActive(false);
        }
    }

    void InitAudioSource()
    {
        // Adds a new AudioSource and replaces any aSource assigned in the inspector. A
        // spatialBlend of 0 makes it play as 2D sound.
        aSource = gameObject.AddComponent<AudioSource>();
        aSource.spatialBlend = 0;
    }

    public void UpdateLockUI(bool flag)
    {
        // Passing true hides the lock UI.
        lockUI.SetActive(!flag);
    }

    public void CloseLockUI()
    {
        lockUI.SetActive(false);
    }

    public void SetLockItem(ShopListItem item)
    {
        // Only the latest item stays subscribed; RewardDialogYes also removes it.
        if(currentLockItem != null)
        {
            AdMob.OnRewardedVideoShown -= currentLockItem.Unlock;
        }
        currentLockItem = item;

        // item must be non-null, as its Unlock is subscribed directly.
        AdMob.OnRewardedVideoShown += currentLockItem.Unlock;
    }

    public void SetTimeBasedItem(TimeBasedItem item)
    {
        // Keeps at most one time-based subscription, as SetLockItem does for lock items.
        if(currentTimeBasedItem != null)
        {
            AdMob.OnRewardedVideoShown -= currentTimeBasedItem.OnVideoShown;
        }
        currentTimeBasedItem = item;

        AdMob.OnRewardedVideoShown += currentTimeBasedItem.OnVideoShown;
    }

    public void ShowLockDialog()
    {
        lockDialogUI.SetActive(true);
    }

    public void CloseLockDialog()
    {
        lockDialogUI.SetActive(false);
    }

    public void LockDialogYes()
    {
        // Removes the time-based handler so the coming video reaches only currentLockItem.Unlock.
        if(currentTimeBasedItem != null)
        {
            AdMob.OnRewardedVideoShown -= currentTimeBasedItem.OnVideoShown;
            currentTimeBasedItem = null;
        }

        CloseLockDialog();
        ShowVideoBanner();

        PlaySound(successSound);
    }

    public void ShowRewardDialog()
    {
        rewardDialogUI.SetActive(true);
    }

    public void CloseRewardDialog()
    {
        rewardDialogUI.SetActive(false);
    }

    public void RewardDialogYes()
    {
        // Removes the lock handler so the coming video reaches only the time-based item.
        if(currentLockItem != null)
        {
            AdMob.OnRewardedVideoShown -= currentLockItem.Unlock;
            currentLockItem = null;
        }

        CloseRewardDialog();
        ShowVideoBanner();
    }

    public void ShowVideoBanner()
    {
        // With no AdMob instance it only logs, so no OnRewardedVideoShown subscriber runs.
        if(AdMob.Instance)
        {
            AdMob.Instance.ShowVideoBanner();
        }
        else
        {
            Debug.Log("Video Show");
        }
    }

    public void PlaySound(AudioClip clip)
    {
        // PlayOneShot lets several clips overlap on the one source.
        aSource.PlayOneShot(clip);
    }
}

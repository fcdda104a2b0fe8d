/*
 * Switches between the shop screen and the game screen. After each lock-state change it recounts
 * the available shop items. The count sets the video reward, and SimpleSpawner reads it to shorten
 * spawn delays. Closing the shop sets Main.isStart, which starts the round.
 */
using UnityEngine;

public class Select : MonoBehaviour
{
    public static Select Instance;

    public GameObject gameContainer;
    public GameObject shopContainer;

    public ShopListItem[] shopItem;
    public int countBoughtWeapons;

    void OnEnable()
    {
        // Subscribed only while enabled, so a disabled Select does not recount.
        ShopController.OnUpdateLockStateItem += GameSettings;
    }
    void OnDisable()
    {
        ShopController.OnUpdateLockStateItem -= GameSettings;
    }

    void Awake ()
    {
        Instance = this;
    }

    public void Start ()
    {
        ShowShopContainer();
        GameSettings();
    }

    public void ShowShopContainer ()
    {
        gameContainer.SetActive(false);
        shopContainer.SetActive(true);
    }

    public void CloseShopContainer ()
    {
        gameContainer.SetActive(true);
        shopContainer.SetActive(false);
        // Main, SimpleSpawner and MoveBG all check this flag before acting.
        Main.Instance.isStart = true;
    }

    public void GameSettings ()
    {
        countBoughtWeapons = 0;

        foreach(ShopListItem item in shopItem)
        {
            // The item with itemIndex 1 is not refreshed and keeps its current available flag.
            if (item.itemIndex != 1)
            {
                item.UpdateAvailableState();
            }

            if(item.available)
            {
                countBoughtWeapons++;
            }
        }

        // For example, 3 available items give 300 and the label "+300".
        RewardedVideoController.Instance.videoRewardAmount = 100 * countBoughtWeapons;
        RewardedVideoController.Instance.rewardAmountLabel.text = "+" + RewardedVideoController.Instance.videoRewardAmount;
    }
}

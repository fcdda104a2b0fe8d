/*
 * Holds the shop's currency, saved in PlayerPrefs under one integer key, and shows or hides the
 * shop, confirmation dialog and lock panels. Awake stores the component in the static Instance,
 * which the item scripts read to find it, so they get null until Awake has run. A shop item
 * registers itself as the current item before the dialog opens. Confirming checks the balance, and
 * the item's Buy then deducts the price through AddCurrency. Static event subscribers are notified
 * when a list item reports that it was unlocked.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
	public static ShopController Instance;

	public bool clearPrefsOnStart;
	public int currency;

	public UILabel currencyLabel;
	public UILabel buyPriceLabel;
	public ShopListItem currentListItem;
	public ShopItem currentShopItem;
	public GameObject shopUI;
	public GameObject dialogUI;
	public GameObject lockUI;
	public AudioClip successSound;
	public AudioClip denySound;
	public AudioSource aSource;

	public delegate void UpdateLockStateItemEvent();
	public static event UpdateLockStateItemEvent OnUpdateLockStateItem;

	// Use this for initialization
	void Awake ()
	{
		Instance = this;
		// A missing key loads as a balance of 0.
		currency = PlayerPrefs.GetInt("shopcurrency", 0);
		UpdateCurrencyUI();
		InitAudioSource();
	}

	// Use this for initialization
	void Start () 
	{

	}

	// Update is called once per frame
	void Update () 
	{

	}

	private void InitAudioSource()
	{
		aSource = gameObject.AddComponent<AudioSource>();
		aSource.spatialBlend = 0f;
	}

	public void UpdateLockStateItem()
	{
		if(OnUpdateLockStateItem != null)
		{
			OnUpdateLockStateItem();
		}
	}

	public void AddCurrency(int value)
	{
		currency += value;
		SaveCurrency();
		UpdateCurrencyUI();
	}

	public void UpdateLockUI(bool flag)
	{
		if(lockUI != null)
		{
			// The lock panel is shown when the flag is false, that is, when the current list item
			// is not available.
			lockUI.SetActive(!flag);
		}	
	}

	public void CloseLockUI()
	{
		lockUI.SetActive(false);
	}

	public void SetListItem(ShopListItem item)
	{
		if(currentListItem != item)
		{
			currentListItem = item;
		}
	}

	public void SetShopItem(ShopItem item)
	{
		if(currentShopItem != item)
		{
			currentShopItem = item;
			// The price label only refreshes when a different item is selected.
			buyPriceLabel.text = currentShopItem.price.ToString();
		}
	}

	public void ShowDialog()
	{
		dialogUI.SetActive(true);
	}

	public void CloseDialog()
	{
		dialogUI.SetActive(false);
	}

	public void DialogYes()
	{
		//если хватает денег, покупаем
		if(CanBuy(currentShopItem.price))
		{
			CloseDialog();
			currentShopItem.Buy();
			UpdateCurrencyUI();
			PlaySound(successSound);
		}
		else
		{
			PlaySound(denySound);
		}
	}

	public void ShowShop()
	{
		shopUI.SetActive(true);
	}

	public void CloseShop()
	{
		shopUI.SetActive(false);
	}

	public void UpdateCurrencyUI()
	{
		currencyLabel.text = currency.ToString();
	}

	public bool CanBuy(int price)
	{
		if(currency >= price)
		{
			return true;
		}
		else
			return false;
	}

	public void PlaySound(AudioClip clip)
	{
		aSource.PlayOneShot(clip);
	}

	public void SaveCurrency()
	{
		PlayerPrefs.SetInt("shopcurrency", currency);
	}
}

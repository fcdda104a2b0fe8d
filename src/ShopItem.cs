/*
 * A purchasable shop entry with a bounded quantity, saved in PlayerPrefs under a key built from
 * its index. Each time it is enabled, it reloads the saved count and locks itself once the count
 * reaches the maximum. Buying goes through ShopController: ShowDialog registers this item, and the
 * controller's confirmation calls Buy, which spends currency, saves the new count and may unlock a
 * linked list item. UseItem consumes one unit and saves the lower count.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
	public ShopListItem unlockableItem;

	public bool available;
	public int itemIndex;
	public int maxQuantity = 9;
	public int currentQuantity;
	public int price = 100;
	public UILabel priceLabel;
	public UILabel quantityLabel;
	public bool hideQuantityOnDisable;
	public GameObject lockUI;
	public UIButton buyButton;

	private ShopController sc;

	// Use this for initialization
	void OnEnable () 
	{
		if(buyButton == null)
		{
			buyButton = GetComponent<UIButton>();
		}
		//получаем количество покупок данной позиции
		currentQuantity = PlayerPrefs.GetInt("shopitem_"+itemIndex+"_quantity", 0);
		//блокируем, если она завершена, или разблокируем, если можно
		available = currentQuantity >= 0 && currentQuantity < maxQuantity ? true : false;
		if(!available)
		{
			Lock();
		}
		else
		{
			Unlock();
		}
		UpdatePriceLabel();
	}

	void Awake()
	{

	}

	void Start () 
	{
		sc = ShopController.Instance;
		if(sc == null)
		{
			Debug.LogError("ShopController not found!");
		}
	}

	void Update () 
	{
	
	}

	//обновляем лейбл колва купленных
	private void UpdateQuantityLabel()
	{
		if(quantityLabel)
		{
			quantityLabel.text = currentQuantity.ToString();
		}
	}

	private void UpdatePriceLabel()
	{
		if(priceLabel)
		{
			priceLabel.text = price.ToString();
		}
	}

	//окно с подтверждение покупки
	public void ShowDialog()
	{
		sc.SetShopItem(this);
		sc.ShowDialog();
	}

	//покупка
	public void Buy()
	{
		//если хватает денег
		if(available && sc.CanBuy(price) && currentQuantity < maxQuantity)
		{
			//добавляем покупку, сохраняем
			currentQuantity++;
			PlayerPrefs.SetInt("shopitem_"+itemIndex+"_quantity", currentQuantity);
			// Passing the negative price lowers the balance, saves it and refreshes the currency
			// label.
			sc.AddCurrency(-price);
			UpdateQuantityLabel();
			if(currentQuantity == maxQuantity)
			{
				Lock();
			}
			//if item can unlock list item
			if(unlockableItem != null && !unlockableItem.available)
			{
				unlockableItem.Unlock();
			}

		}
	}

	public void Unlock()
	{
		available = true;
		UpdateQuantityLabel();
		UpdateLockUI(available);
	}

	public void Lock()
	{
		available = false;
		UpdateLockUI(available);
	}

	private void UpdateLockUI(bool flag)
	{
		if(lockUI != null)
		{
			lockUI.SetActive(!flag);
		}

		if(buyButton != null)
		{
			buyButton.isEnabled = flag;
		}

		if(hideQuantityOnDisable)
		{
			if(quantityLabel)
			{
				quantityLabel.gameObject.SetActive(flag);
			}
			if(priceLabel)
			{
				priceLabel.gameObject.SetActive(flag);
			}
		}
	}

	//использовать покупку
	public void UseItem()
	{
		//если куплено, то можно сделать с ней действие
		if(currentQuantity > 0)
		{
			// The guard above keeps the count from going below 0.
			currentQuantity--;
			UpdateQuantityLabel();
			PlayerPrefs.SetInt("shopitem_"+itemIndex+"_quantity", currentQuantity);
		}
	}
}

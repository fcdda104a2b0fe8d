/*
 * A list entry whose unlocked state is a 0/1 PlayerPrefs flag keyed by its index. Enabling it
 * registers it as the controller's current list item and reloads the flag. Only the current list
 * item drives the controller's lock panel.
 */
using UnityEngine;

public class ShopListItem : MonoBehaviour 
{
	public bool lockOnStart;
	public bool available;

	public int itemIndex;

	private ShopController sc;

	void OnEnable()
	{
		sc = ShopController.Instance;
		if(sc != null)
		{
			sc.SetListItem(this);
		}
		else
		{
			Debug.LogError("ShopController not found!");
		}
		available = PlayerPrefs.GetInt("shoplistitem_"+itemIndex, 0) == 1 ? true : false;
		if(lockOnStart && !available)
		{
			Lock();
		}
		else if(!lockOnStart)
		{
			Unlock();
		}
	}

	void OnDisable()
	{
		sc.CloseLockUI();
	}

	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	private void UpdateLockUI(bool flag)
	{
		if(sc != null && sc.currentListItem == this)
		{
			sc.UpdateLockUI(flag);
		}
	}

	public void Unlock()
	{
		available = true;
		PlayerPrefs.SetInt("shoplistitem_"+itemIndex, 1);
		UpdateLockUI(available);
		ShopController.Instance.UpdateLockStateItem();
	}

	public void Lock()
	{
		available = false;
		PlayerPrefs.SetInt("shoplistitem_"+itemIndex, 0);
		UpdateLockUI(available);
	}

	public void UpdateAvailableState()
	{
		available = PlayerPrefs.GetInt("shoplistitem_"+itemIndex, 0) == 1 ? true : false;
	}
}

/*
 * A selectable weapon with limited ammunition whose shared state lives on Main's singleton. On
 * Awake it hides itself unless its linked shop list item is available; otherwise it adds one to
 * Main's count of available weapons. Selecting it swaps which weapon model is shown, tints its
 * icon green and copies its shot delay to Main. Each shot spawns a bullet and spends one round,
 * and reaching zero rounds lowers Main's count. With no ammo left, a shot enables the notice
 * object and its alpha tween instead.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    [Header("Weapon")]
    public WeaponType weaponType;
    public GameObject weapon;
    public float shootDelay;
    [Header("Shop")]
    public ShopListItem shopItem;
    [Header("Bullet")]
    public GameObject bulletPrefab;
    public Transform bulletSpawnPoint;
    public int ammoCount;
    public UILabel ammoCountLabel;
    [Header("WeaponSounds")]
    public AudioClip shotSound;
    public AudioClip noAmmoSound;

    private Main MS;
    private UI2DSprite spriteUI;

    void Awake()
    {
        MS = Main.Instance;
        InitWeapon();
    }

    void Start()
    {

    }

    private void InitWeapon()
    {
        if (!shopItem.available)
        {
            gameObject.SetActive(false);
        }
        else
        {
            MS.countAvailableWeapons++;
        }

        spriteUI = GetComponent<UI2DSprite>();
        ammoCountLabel.text = ammoCount.ToString();
        weapon.SetActive(false);
    }

    public void SelectThisWeapon()
    {
        if (MS.currentWeapon != null)
        {
            MS.currentWeapon.weapon.SetActive(false);
            MS.currentWeapon.spriteUI.color = Color.white;
        }

        MS.currentWeapon = this;
        MS.currentWeapon.weapon.SetActive(true);
        MS.currentWeapon.spriteUI.color = Color.green;
        MS.actionDelay = shootDelay;
    }

    public void Shot(GameObject noAmmoLabelObj)
    {
        if (ammoCount > 0)
        {
            GameObject bullet = Instantiate(bulletPrefab, bulletSpawnPoint.position, Quaternion.identity) as GameObject;
            if (weaponType == WeaponType.Rocket)
            {
                // For rockets, the Enemy found in the spawned object's children is moved under the
                // spawn point's parent, placed at the crosshair's local position and scaled to 100
                // on x and y.
                Transform e = bullet.GetComponentInChildren<Enemy>().transform;
                e.parent = bulletSpawnPoint.parent;
                e.localPosition = Main.Instance.crosshair.localPosition;
                Vector3 s = e.localScale;
                s.x = s.y = 100f;
                e.localScale = s;
            }

            // Parenting to the spawn point first sets zero position and unit scale in its local
            // space; the bullet then moves up to the spawn point's parent.
            bullet.transform.parent = bulletSpawnPoint; 
            bullet.transform.localPosition = Vector3.zero;
            bullet.transform.localScale = Vector3.one;
            bullet.transform.parent = bullet.transform.parent.parent;

            SoundPlayer.Instance.PlaySound(shotSound);
            ammoCount--;
            ammoCountLabel.text = ammoCount.ToString();
            if (ammoCount == 0)
            {
                MS.countAvailableWeapons--;
            }
        }
        else
        {
            SoundPlayer.Instance.PlaySound(noAmmoSound);
            noAmmoLabelObj.SetActive(true);
            noAmmoLabelObj.GetComponent<TweenAlpha>().enabled = true;
        }

        // The device vibrates on every call, whether or not a shot was fired.
        Handheld.Vibrate();
    }
}

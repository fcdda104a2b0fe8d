// The engine's part of the game: the scene that the editor would save, built in code, and the calls
// that its NGUI buttons make when tapped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Scene
{
    /// <summary>
    /// Index i of this array names weapons[i], listItems[i] and shopItems[i], and it is also the
    /// button name that selects that weapon, so the four arrays must keep this order.
    /// </summary>
    public static readonly string[] WeaponNames = { "spear", "triple", "rocket", "laser" };

    public GameObject root;
    public GameSettings settings;
    public SoundPlayer soundPlayer;
    public MusicPlayer music;
    public Main main;
    public BestScore bestScore;
    public ShopController shop;
    public AdMob adMob;
    public RewardedVideoController video;
    public TimeBasedItem timeItem;
    public Menu menu;
    public ToggleImage soundButton;
    public OpenUrl rateButton;
    public Select select;
    public SimpleSpawner spawner;
    public MoveBG background;
    public ShopListItem[] listItems = new ShopListItem[4];
    /// <summary>
    /// Slot 0 stays null because the first weapon is never bought.
    /// </summary>
    public ShopItem[] shopItems = new ShopItem[4];
    public Weapon[] weapons = new Weapon[4];
    readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    /// <summary>
    /// Builds the scene under an inactive root, so that every Awake and OnEnable sees the fields set
    /// once Load wakes it. The order of the objects is the order in which they wake.
    /// </summary>
    public Scene()
    {
        Application.loadedLevelName = "game";
        root = new GameObject("Scene");
        root.SetActive(false);

        settings = Node("GameSettings", root).AddComponent<GameSettings>();
        soundPlayer = Node("SoundPlayer", root).AddComponent<SoundPlayer>();
        music = Node("MusicPlayer", root).AddComponent<MusicPlayer>();
        main = Node("Main", root).AddComponent<Main>();
        bestScore = Node("BestScore", root).AddComponent<BestScore>();
        shop = Node("ShopController", root).AddComponent<ShopController>();
        adMob = Node("AdMob", root).AddComponent<AdMob>();
        video = Node("RewardedVideo", root).AddComponent<RewardedVideoController>();
        timeItem = Node("TimeBasedItem", root).AddComponent<TimeBasedItem>();
        menu = Node("Menu", root).AddComponent<Menu>();
        select = Node("Select", root).AddComponent<Select>();
        select.shopContainer = Node("ShopContainer", root);
        // The game container starts hidden, so the shop is what shows first.
        select.gameContainer = Node("GameContainer", root, false);
        // Prefabs are assets, not scene objects: their folder never wakes, their copies do.
        GameObject prefabs = Node("Prefabs", root, false);

        // GetComponent runs before the second source is added, so it cannot return the loop
        // source.
        soundPlayer.oneShotSoundsSource = soundPlayer.GetComponent<AudioSource>();
        soundPlayer.loopSoundSource = soundPlayer.gameObject.AddComponent<AudioSource>();
        soundPlayer.sources = new[] { soundPlayer.oneShotSoundsSource, soundPlayer.loopSoundSource };
        music.dontDestroy = true;
        // Each track is 30 s of mono samples at 44100 Hz, which is 1,323,000 samples.
        music.playlist = new[] { Clip("music1", 30), Clip("music2", 30), Clip("music3", 30) };

        shop.currencyLabel = Label("Coins", shop.gameObject, "0");
        // The shop and the video controller play the same success and deny clips.
        shop.successSound = video.successSound = Clip("success", 1);
        shop.denySound = video.denySound = Clip("deny", 1);
        adMob.useRewardBasedVideo = true;
        video.lockUI = Node("Lock", video.gameObject, false);
        video.lockDialogUI = Node("UnlockDialog", video.gameObject, false);
        video.rewardDialogUI = Node("RewardDialog", video.gameObject, false);
        video.rewardAmountLabel = Label("Reward", video.gameObject, "");

        menu.menuType = MenuType.GameMenu;
        menu.gameMenuButton = Node("MenuButton", menu.gameObject);
        menu.gameMenu = Node("GameMenu", menu.gameObject, false);
        menu.winMenu = Node("WinMenu", menu.gameObject, false);
        menu.looseMenu = Node("LoseMenu", menu.gameObject, false);
        soundButton = Node("SoundButton", menu.gameObject).AddComponent<ToggleImage>();
        soundButton.button = soundButton.gameObject.AddComponent<UIButton>();
        soundButton.trueSpriteName = "sound_on";
        soundButton.falseSpriteName = "sound_off";
        rateButton = Node("RateButton", menu.gameObject).AddComponent<OpenUrl>();
        rateButton.andoidURL = "http://127.0.0.1/rate";
        rateButton.iosURL = "http://127.0.0.1/rate-ios";

        BuildShop();
        BuildGame(prefabs);

        buttons["play"] = select.CloseShopContainer;
        buttons["shop"] = select.ShowShopContainer;
        buttons["yes"] = shop.DialogYes;
        buttons["fire"] = main.Shooting;
        buttons["hit"] = Hit;
        buttons["pause"] = menu.ShowGameMenu;
        buttons["resume"] = menu.CloseGameMenu;
        // The message lets the ToggleImage handle the tap as a real click would, and then the menu
        // mutes.
        buttons["sound"] = () => { soundButton.gameObject.SendMessage("OnClick"); menu.MuteSound(); };
        buttons["rate"] = () => rateButton.gameObject.SendMessage("OnClick");
        buttons["quit"] = menu.QuitGame;
        buttons["coins"] = () => { video.SetTimeBasedItem(timeItem); video.ShowRewardDialog(); };
        buttons["watch"] = video.RewardDialogYes;
        buttons["unlockyes"] = video.LockDialogYes;
        // Each weapon is tapped by its name in WeaponNames.
        for (int i = 0; i < 4; i++)
        {
            buttons[WeaponNames[i]] = weapons[i].SelectThisWeapon;
        }
        // This starts at 1 because the first weapon has no shop item. buy1, use1 and unlock1 are
        // therefore never registered and fall through to "unknown command".
        for (int i = 1; i < 4; i++)
        {
            // A per-iteration copy for the lambda below. The loop's i is shared, so when the
            // lambda is tapped i would read 4 and index past the array.
            ShopListItem item = listItems[i];
            // Button numbers match itemIndex (i + 1). For example, "buy2" buys the triple.
            buttons["buy" + (i + 1)] = shopItems[i].ShowDialog;
            buttons["use" + (i + 1)] = shopItems[i].UseItem;
            buttons["unlock" + (i + 1)] = () => { video.SetLockItem(item); video.ShowLockDialog(); };
        }
    }

    // A list item for each weapon, the first one unlocked; an item to buy for each of the others.
    void BuildShop()
    {
        shop.shopUI = Node("ShopPanel", select.shopContainer);
        shop.lockUI = Node("Lock", shop.shopUI);
        shop.dialogUI = Node("BuyDialog", select.shopContainer, false);
        shop.buyPriceLabel = Label("Price", shop.dialogUI, "");
        for (int i = 0; i < 4; i++)
        {
            listItems[i] = Node(WeaponNames[i], shop.shopUI).AddComponent<ShopListItem>();
            // itemIndex is 1-based, matching the keys shoplistitem_1 to shoplistitem_4 that the
            // tests read.
            listItems[i].itemIndex = i + 1;
            listItems[i].lockOnStart = i > 0;
            if (i > 0)
            {
                ShopItem item = shopItems[i] = Node("Buy", listItems[i].gameObject).AddComponent<ShopItem>();
                item.gameObject.AddComponent<UIButton>();
                item.itemIndex = i + 1;
                // The prices are 100, 200 and 300 for triple, rocket and laser.
                item.price = 100 * i;
                // With a maximum of 1, one purchase locks the item (see ShopTests).
                item.maxQuantity = 1;
                item.unlockableItem = listItems[i];
                item.priceLabel = Label("Price", item.gameObject, "");
                item.quantityLabel = Label("Count", item.gameObject, "");
            }
        }
        select.shopItem = listItems;
    }

    void BuildGame(GameObject prefabs)
    {
        GameObject game = select.gameContainer;
        GameObject field = Node("Field", game);
        main.crosshair = Node("Crosshair", field).transform;
        // The crosshair sits at y 4 and the spawn points at y -4, so bullets travel 8 units up to
        // reach it.
        main.crosshair.localPosition = new Vector3(0, 4, 0);
        main.SharkDie = Clip("kill", 1);
        main.BoomSound = Clip("boom", 1);
        main.labelNoAmmo = Label("NoAmmo", game, "No ammo").gameObject;
        // The tween stays off until the no-ammo label is shown.
        main.labelNoAmmo.AddComponent<TweenAlpha>().enabled = false;
        main.labelNoAmmo.SetActive(false);
        main.endGameContainer = Node("EndGame", game, false);
        bestScore.bestScoreLabel = Label("Best", select.shopContainer, "");
        bestScore.currentScoreLabel = Label("Score", game, "0");
        bestScore.endScoreLabel = Label("EndScore", main.endGameContainer, "0");

        // These prefab folders are parents of their parts. The triple spear is three spears spread
        // at x -0.5, 0 and 0.5. The rocket carries a blast marker tagged Boom with speed 0.
        GameObject tripleSpear = Node("TripleSpear", prefabs);
        GameObject rocket = Node("Rocket", prefabs);
        Shot("Spear", tripleSpear, "Untagged", 5, -0.5f);
        Shot("Spear", tripleSpear, "Untagged", 5, 0);
        Shot("Spear", tripleSpear, "Untagged", 5, 0.5f);
        Shot("Rocket", rocket, "Rocket", 3, 0);
        Target("Blast", rocket, "Boom", 0);
        // Bullets, ammo and delays follow the WeaponNames order.
        GameObject[] bullets = { Shot("Spear", prefabs, "Untagged", 5, 0).gameObject, tripleSpear, rocket, Shot("Laser", prefabs, "Laser", 10, 0).gameObject };
        int[] ammo = { 10, 5, 3, 4 };
        float[] delays = { 0.5f, 1, 1.5f, 1 };
        for (int i = 0; i < 4; i++)
        {
            Weapon weapon = weapons[i] = Node(WeaponNames[i], game).AddComponent<Weapon>();
            weapon.gameObject.AddComponent<UI2DSprite>();
            // WeaponType values are taken as i + 1, so the spear gets 1 and the laser 4.
            weapon.weaponType = (WeaponType)(i + 1);
            weapon.weapon = Node("Gun", weapon.gameObject);
            weapon.shootDelay = delays[i];
            weapon.shopItem = listItems[i];
            weapon.bulletPrefab = bullets[i];
            // Each weapon gets its own spawn point, and all of them sit at the same place under
            // the field.
            weapon.bulletSpawnPoint = Node("SpawnPoint", field).transform;
            weapon.bulletSpawnPoint.localPosition = new Vector3(0, -4, 0);
            weapon.ammoCount = ammo[i];
            weapon.ammoCountLabel = Label("Ammo", weapon.gameObject, ammo[i].ToString());
            weapon.shotSound = Clip(i == 3 ? "laser" : "shot", 1);
            weapon.noAmmoSound = Clip("noammo", 1);
        }

        // Enemies swim at speed 1 from x -6 to the right (see PlayTests).
        Enemy enemy = Target("Enemy", prefabs, "Enemy", 1);
        enemy.sprAnimation = enemy.gameObject.AddComponent<UI2DSpriteAnimation>();
        enemy.sprDeadAnimation = enemy.gameObject.AddComponent<UI2DSpriteAnimation>();
        enemy.sprDeadAnimation.enabled = false;
        spawner = Node("Spawner", field).AddComponent<SimpleSpawner>();
        spawner.transform.localPosition = new Vector3(-6, 2, 0);
        spawner.direction = EnemyDirection.Right;
        spawner.startDelayMax = 8;
        spawner.enemyPrefabs = new[] { enemy.gameObject };

        background = Node("Background", game).AddComponent<MoveBG>();
        background.target = background.transform;
        // The background moves at most 1 unit on x and 0.5 on y.
        background.xBounds = 1;
        background.yBounds = 0.5f;
    }

    /// <summary>
    /// Wakes the scene and runs its first frame.
    /// </summary>
    public void Load()
    {
        // Objects wake in the order the constructor built them.
        root.SetActive(true);
        Engine.Run(Engine.FrameTime);
    }

    /// <summary>
    /// A button's name taps it, and a frame follows; "wait S" runs S seconds; "tilt X Y" tilts the
    /// phone; "hit" lets the newest bullet touch what lies in its path.
    /// </summary>
    public void Do(string command)
    {
        // Runs of spaces are ignored. A blank command returns without running a frame.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "wait")
        {
            // wait runs exactly S seconds with no extra frame. Leaving out the number throws.
            Engine.Run(Number(words[1]));
            return;
        }
        if (words[0] == "tilt")
        {
            // The tilt remains set for all later frames. z is always 0.
            Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), 0);
        }
        else if (buttons.TryGetValue(words[0], out Action tap))
        {
            tap();
        }
        else
        {
            // An unknown command still runs its frame.
            Console.WriteLine("unknown command: " + words[0]);
        }
        Engine.Run(Engine.FrameTime);
    }

    // The physics' part: a rocket touches its blast marker, any other bullet the first live enemy.
    void Hit()
    {
        // "Newest" here means the last bullet FindObjectsOfType returns.
        Bullet bullet = UnityEngine.Object.FindObjectsOfType<Bullet>().LastOrDefault();
        Enemy[] enemies = UnityEngine.Object.FindObjectsOfType<Enemy>();
        // With no bullet there is no target, so nothing is sent. A rocket picks the last Boom
        // marker, dead or alive.
        Enemy target = bullet == null ? null : bullet.CompareTag("Rocket")
            ? enemies.LastOrDefault(e => e.CompareTag("Boom"))
            : enemies.FirstOrDefault(e => e.CompareTag("Enemy") && !e.isDead);
        if (target != null)
        {
            bullet.gameObject.SendMessage("OnTriggerEnter", target.GetComponent<BoxCollider>());
        }
    }

    /// <summary>
    /// One line of what the screen shows.
    /// </summary>
    public string Status()
    {
        // panels and names pair by index, so both arrays must keep the same order and length.
        GameObject[] panels = { shop.dialogUI, video.lockDialogUI, video.rewardDialogUI, menu.gameMenu, main.labelNoAmmo, main.endGameContainer, menu.looseMenu, menu.winMenu };
        string[] names = { "buy dialog", "unlock dialog", "reward dialog", "menu", "no ammo", "end", "lose", "win" };
        // activeInHierarchy counts a panel inside a hidden container as hidden. Shop versus game
        // is read from the container's own flag.
        IEnumerable<string> shown = names.Where((name, i) => panels[i].activeInHierarchy).Prepend(select.shopContainer.activeSelf ? "shop" : "game");
        // A locked weapon shows "locked" in place of its ammo.
        IEnumerable<string> ammo = weapons.Select((w, i) => WeaponNames[i] + " " + (listItems[i].available ? w.ammoCountLabel.text : "locked"));
        // Only live enemies count. Boom markers are left out.
        int enemies = UnityEngine.Object.FindObjectsOfType<Enemy>().Count(e => e.CompareTag("Enemy") && !e.isDead);
        Vector3 bg = background.target.localPosition;
        // InvariantCulture keeps the background position as "0.50" under every locale.
        return string.Format(CultureInfo.InvariantCulture, "[{0}] coins {1} | score {2} best {3} end {4} | {5} | enemies {6} | video {7} | bg {8:0.00} {9:0.00}",
            string.Join(", ", shown), shop.currencyLabel.text, bestScore.currentScoreLabel.text, bestScore.bestScoreLabel.text,
            bestScore.endScoreLabel.text, string.Join(", ", ammo), enemies, video.rewardAmountLabel.text, bg.x, bg.y);
    }

    static GameObject Node(string name, GameObject parent, bool active = true)
    {
        GameObject node = new GameObject(name);
        // The parent is set first, so an active child under the inactive root still waits until
        // Load wakes it.
        node.transform.parent = parent.transform;
        node.SetActive(active);
        return node;
    }

    static UILabel Label(string name, GameObject parent, string text)
    {
        UILabel label = Node(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static AudioClip Clip(string name, float seconds)
    {
        // This is a mono clip at 44100 Hz, truncated to whole samples: 1 s gives 44100 samples,
        // and 0.001 s gives 44.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static Bullet Shot(string name, GameObject parent, string tag, float speed, float x)
    {
        Bullet bullet = Node(name, parent).AddComponent<Bullet>();
        bullet.tag = tag;
        bullet.speed = speed;
        // Only x is offset, which spreads out the triple spear.
        bullet.transform.localPosition = new Vector3(x, 0, 0);
        bullet.gameObject.AddComponent<BoxCollider>();
        return bullet;
    }

    static Enemy Target(string name, GameObject parent, string tag, float speed)
    {
        Enemy enemy = Node(name, parent).AddComponent<Enemy>();
        enemy.tag = tag;
        enemy.speed = speed;
        enemy.gameObject.AddComponent<BoxCollider>();
        // The effect stays hidden until the enemy dies.
        enemy.effect = Node("Effect", enemy.gameObject, false);
        return enemy;
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}

/*
 * The part that Unity's scene files play: builds the MainMenu and GamePlay scenes in code, in their
 * plainest working form, with blank placeholder art. World units are those of the camera (x from
 * about -8.9 to 8.9); interface objects stand at screen pixels.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    static readonly float[] Lanes = { 0.9f, -0.6f, -2.1f };

    /// <summary>Registers both scenes, loads the main menu and runs until its scripts have started.</summary>
    public static void Start()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("GamePlay", GamePlay);
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        Engine.Frame();
    }

    static void MainMenu()
    {
        Make("Main Camera").AddComponent<Camera>();
        GameObject sound = Make("AudioManager");
        AudioManager audioManager = sound.AddComponent<AudioManager>();
        audioManager.AudioSource = sound.AddComponent<AudioSource>();
        foreach (FieldInfo field in typeof(AudioManager).GetFields().Where(field => field.FieldType == typeof(AudioClip)))
        {
            field.SetValue(audioManager, new AudioClip(field.Name));
        }
        audioManager.TakePirart = Enumerable.Range(0, 4).Select(id => new AudioClip("TakePirart" + id)).ToArray();

        GameObject canvas = Make("Canvas");
        UIMenu menu = canvas.AddComponent<UIMenu>();
        menu.PanelEffectFadeInFadeOut = Panel("PanelEffectFadeInFadeOut", canvas.transform, false);
        menu.ButtonSettingAudio = Button("ButtonSettingAudio", canvas.transform, menu.OnClickButtonChangeSettingAudio);
        Button("ButtonPlay", canvas.transform, menu.OnClickButtonPlay);
    }

    static void GamePlay()
    {
        Make("Main Camera").AddComponent<Camera>();

        // Prefabs
        GameObject drink = Body("Drink", "Power", 0.6f);
        drink.AddComponent<Power>();
        drink.AddComponent<Rotation>().Speed = 90;
        GameObject coin = Body("Coin", "Coin", 0.6f);
        coin.AddComponent<Rotation>().Speed = 90;
        GameObject[] items = { Engine.MakePrefab(drink), Engine.MakePrefab(coin) };
        GameObject[] enemies = { Enemy("Vampire", 1f, 20, 60, items), Enemy("Crab", 1.3f, 15, 40, items) };

        BulletController bullet = Body("Bullet", "Bullet", 0.3f).AddComponent<BulletController>();
        bullet.Speed = 6;
        bullet.Damage = 15;
        Explosion explosion = Body("Explosion", "Untagged", 2.5f).AddComponent<Explosion>();
        explosion.Damage = 15;
        explosion.VelocityFightOff = 2;
        BombController bombShot = Body("BombShot", "Bullet", 0.4f).AddComponent<BombController>();
        bombShot.Speed = 4;
        bombShot.Damage = 20;
        bombShot.ExplosionObj = Engine.MakePrefab(explosion.gameObject);

        GameObject meleePirate = Unit("MeleePirate", "Pirates");
        MeleePiratesController melee = meleePirate.AddComponent<MeleePiratesController>();
        melee.Speed = 0.8f;
        melee.CountDown = 1;
        melee.VelocityFightOff = 3;
        melee.Damage = 30;
        Health<MeleePiratesHealth>(meleePirate, 100);
        GameObject bomb = Unit("Bomb", "Untagged");
        BombControl bombControl = bomb.AddComponent<BombControl>();
        bombControl.ExposionFX = Engine.MakePrefab(Make("BombFX"));
        bombControl.TimeToDestroy = 8;
        Health<BaseHealth>(bomb, 10);

        // Name, unlock price, coins to place, cooldown, prefab
        var units = new (string name, int price, int coins, float countDown, GameObject prefab)[]
        {
            ("MeleePirate", 2, 10, 3, Engine.MakePrefab(meleePirate)),
            ("LongPirate", 3, 15, 4, Gunner("LongPirate", Engine.MakePrefab(bullet.gameObject), 2)),
            ("BombPirate", 4, 20, 5, Gunner("BombPirate", Engine.MakePrefab(bombShot.gameObject), 1)),
            ("Bomb", 3, 10, 3, Engine.MakePrefab(bomb)),
        };

        // The field: lanes, the base at the left, the Undead line at the right
        for (int i = 0; i < Lanes.Length; i++)
        {
            GameObject way = Make("Way" + (i + 1), null, 0, Lanes[i]);
            way.tag = "LightWay";
            way.AddComponent<LightWay>();
            way.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            way.AddComponent<Collider2D>().size = new Vector2(16, 1.4f);
        }
        GameObject home = Make("Base", null, -9, -0.6f);
        home.tag = "MyHealth";
        home.AddComponent<MyHealth>().MaxHealth = 100;
        home.AddComponent<Collider2D>().size = new Vector2(1, 6);
        GameObject undead = Make("Undead", null, 9, -0.6f);
        undead.tag = "Undead";
        undead.AddComponent<Collider2D>().size = new Vector2(0.2f, 6);

        GameObject managers = Make("GameManager");
        LevelManager levelManager = managers.AddComponent<LevelManager>();
        levelManager.ListLevel = new List<LevelManager.Level>
        {
            Level(1, 3, 5, 7),
            Level(1, 2, 3, 4, 5, 6, 7, 8, 9, 10),
        };
        GameManager gameManager = managers.AddComponent<GameManager>();
        gameManager.levelManager = levelManager;
        gameManager.MyMaxHealth = 100;
        gameManager.CoinsBeginLevel = new[] { 20, 30 };
        gameManager.DropRateItem = new[] { 2, 3 };
        SpawnerEnemys spawner = managers.AddComponent<SpawnerEnemys>();
        spawner.EnemyObjects = enemies;
        spawner.SpawnPosition = Lanes.Select(y => new Vector3(10, y, 0)).ToArray();
        managers.AddComponent<AdsControl>();

        // Interface
        GameObject canvas = Make("Canvas");
        Transform root = canvas.transform;
        UIManager ui = canvas.AddComponent<UIManager>();
        ui.levelManager = levelManager;
        ui.EnemyTutorial = enemies[0];
        ui.TextMyHealth = Label("TextMyHealth", root);
        ui.TextCurrentEnemy = Label("TextCurrentEnemy", root);
        ui.TextCoinsBuyPirates = Label("TextCoinsBuyPirates", root);
        ui.TextCoinUnlockPiraves = Label("TextCoinUnlockPirates", root);
        Button("ButtonPause", root, ui.OnClickButtonPauseGame);

        ui.PanelSelectLevel = Panel("PanelSelectLevel", root, true);
        Transform map = ui.PanelSelectLevel.transform;
        Button("ButtonUnlockCharacter", map, ui.OnClickButtonUnlockCharacter);
        ui.ButtonSettingAudio = Button("ButtonSettingAudio", map, ui.OnClickButtonChangeSettingAudio);
        Button("ButtonBackToMainMenu", map, ui.OnClickBackToMainMenu);
        for (int level = 1; level <= 2; level++)
        {
            int chosen = level;
            GameObject button = Button("ButtonLevel" + level, map, () => ui.OnClickButtonLevel(chosen));
            button.GetComponent<Button>().enabled = level == 1;
            UnlockLevel unlockLevel = button.AddComponent<UnlockLevel>();
            unlockLevel.NameLevel = (level - 1).ToString();
            Make("Cleared" + level, button.transform).SetActive(false);
            Make("Unlocked" + level, button.transform).SetActive(level == 1);
            unlockLevel.TextCoinVictory = Label("TextCoinVictory" + level, button.transform);
        }

        ui.PanelUnlockCharacter = Panel("PanelUnlockCharacter", root, false);
        Transform shop = ui.PanelUnlockCharacter.transform;
        Button("ButtonMap", shop, ui.OnClickButtonMap);

        ui.PanelGamePause = Panel("PanelGamePause", root, false);
        Button("ButtonResume", ui.PanelGamePause.transform, ui.OnClickButtonRusume);
        Button("ButtonHome", ui.PanelGamePause.transform, ui.OnClickButtonHome);
        Button("ButtonRetry", ui.PanelGamePause.transform, ui.OnClickButtonRetry);
        ui.ButtonSettingAudioGameplay = Button("ButtonSettingAudioGameplay", ui.PanelGamePause.transform, ui.OnClickButtonChangeSettingAudio);

        ui.PanelVictory = Panel("PanelVictory", root, false);
        Button("ButtonNext", ui.PanelVictory.transform, ui.OnClickButtonNext);
        Button("ButtonRetryGame", ui.PanelVictory.transform, ui.OnClickButtonRetryGame);
        ui.CoinsVictory = Enumerable.Range(1, 5).Select(star => Make("Star" + star, ui.PanelVictory.transform)).ToArray();
        ui.PanelDefeat = Panel("PanelDefeat", root, false);
        Button("ButtonRetryGame", ui.PanelDefeat.transform, ui.OnClickButtonRetryGame);

        ui.PanelTutorialUnlockCharacter = Panel("PanelTutorialUnlockCharacter", root, false);
        ui.Knife3 = Panel("Knife3", root, false);
        ui.PanelTutorialClickMap = Panel("PanelTutorialClickMap", root, false);
        ui.Knife2 = Panel("Knife2", root, false);
        ui.PanelTutorial = Panel("PanelTutorial", root, false);
        Button("ButtonNextTutorial", ui.PanelTutorial.transform, ui.OnClickNextTutorial);
        ui.PanelTutorial2 = Panel("PanelTutorial2", root, false);

        // One shop entry and one slot in the level's bar for each unit
        for (int id = 0; id < units.Length; id++)
        {
            (string name, int price, int coins, float countDown, GameObject prefab) = units[id];
            GameObject entry = Make(name, shop, 200 * id, 300);
            UnlockPirates unlock = entry.AddComponent<UnlockPirates>();
            unlock.Price = price;
            Panel("Picture" + name, entry.transform, true).GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            unlock.CoinObject = Panel("Coin" + name, entry.transform, true);
            unlock.TextCoin = Label("TextCoin" + name, entry.transform, price.ToString()).gameObject;
            unlock.TextRecruited = Label("TextRecruited" + name, entry.transform, "Recruited").gameObject;
            unlock.TextRecruited.SetActive(false);

            GameObject slot = Make(name, root, 100 + 120 * id, 60);
            UnlockPiratesGamePlay unlockInLevel = slot.AddComponent<UnlockPiratesGamePlay>();
            unlockInLevel.Banner = Panel("Banner" + name, slot.transform, false);
            unlockInLevel.Lock = Panel("Lock" + name, slot.transform, true);
            unlockInLevel.Pirates = Panel("Icon" + name, slot.transform, false);
            DragHander icon = unlockInLevel.Pirates.AddComponent<DragHander>();
            icon.CharacterObj = prefab;
            icon.CoinsBuy = coins;
            icon.CountDown = countDown;
            icon.PiratesID = id;
            icon.BackgroundSlider = Panel("CountDown" + name, icon.transform, false);
            icon.sliderCountDown = Make("Slider" + name, icon.BackgroundSlider.transform).AddComponent<Slider>();
            icon.sliderCountDown.gameObject.SetActive(false);
            icon.FrameNoBuy = Panel("FrameNoBuy" + name, icon.transform, false);
        }

        ui.PanelEffectFadeInFadeOut = Panel("PanelEffectFadeInFadeOut", root, false);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent);
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    static GameObject Panel(string name, Transform parent, bool active)
    {
        GameObject panel = Make(name, parent);
        panel.AddComponent<Image>();
        panel.SetActive(active);
        return panel;
    }

    static GameObject Button(string name, Transform parent, UnityAction onClick)
    {
        GameObject button = Panel(name, parent, true);
        button.AddComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A level that spawns the ENEMY kinds in turn at these times.</summary>
    static LevelManager.Level Level(params float[] times)
    {
        return new LevelManager.Level
        {
            ListEnemy = times.Select((time, i) => new LevelManager.Level.Enemy { EnemyType = (ENEMY)(i % 2), TimeToStartSpawnThisEnemy = time }).ToList()
        };
    }

    static GameObject Body(string name, string tag, float size)
    {
        GameObject body = Make(name);
        body.tag = tag;
        body.AddComponent<Collider2D>().size = new Vector2(size, size);
        return body;
    }

    static GameObject Unit(string name, string tag)
    {
        GameObject unit = Body(name, tag, 0.8f);
        unit.AddComponent<Rigidbody2D>();
        unit.AddComponent<Animator>();
        unit.AddComponent<SpriteRenderer>();
        return unit;
    }

    /// <summary>A health whose HealthSlide child holds the bar as its child 0.</summary>
    static T Health<T>(GameObject owner, int maxHealth) where T : BaseHealth, new()
    {
        T health = owner.AddComponent<T>();
        health.MaxHealth = maxHealth;
        health.HealthSlide = Make("HealthSlide", owner.transform, 0, 0.6f);
        Make("Bar", health.HealthSlide.transform).AddComponent<SpriteRenderer>();
        health.HealthSlide.SetActive(false);
        return health;
    }

    /// <summary>A ranged unit whose Attack state's event fires Shoot(bullets).</summary>
    static GameObject Gunner(string name, GameObject shot, int bullets)
    {
        GameObject unit = Unit(name, "Pirates");
        LongPiratesController gunner = unit.AddComponent<LongPiratesController>();
        gunner.Speed = 0.8f;
        gunner.CountDown = 1.5f;
        gunner.VelocityFightOff = 2;
        gunner.Damage = 10;
        gunner.distanceShoot = 4;
        gunner.Bullet = shot;
        gunner.ShootPositionGun1 = Make("Gun1", unit.transform, 0.5f, 0.1f).transform;
        gunner.ShootPositionGun2 = Make("Gun2", unit.transform, 0.5f, -0.1f).transform;
        unit.GetComponent<Animator>().SetEvent("Attack", "Shoot", bullets);
        Health<BaseHealth>(unit, 60);
        return Engine.MakePrefab(unit);
    }

    static GameObject Enemy(string name, float speed, int damage, int maxHealth, GameObject[] items)
    {
        GameObject enemy = Unit(name, "Enemy");
        enemy.layer = LayerMask.NameToLayer("Enemy");
        MeleeEnemyController controller = enemy.AddComponent<MeleeEnemyController>();
        controller.Speed = speed;
        controller.CountDown = 1;
        controller.VelocityFightOff = 2;
        controller.Damage = damage;
        Health<EnemyHealth>(enemy, maxHealth).Items = items;
        return Engine.MakePrefab(enemy);
    }
}

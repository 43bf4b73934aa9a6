/*
 * Builds each playable scene in code. RegisterAll hands SceneManager one builder per scene name,
 * and each builder creates its objects and fills script fields directly. Make is the base for
 * every object, Solid adds a body, a circle collider and a renderer, and Set writes fields by name
 * through reflection, which also reaches non-public ones. Templates are parked under an inactive
 * Prefabs root and passed to scripts through their fields.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's four scenes, built in code as Unity would load them, with the inspector's field values.
/// Art is a blank placeholder: a Sprite with a name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The lambda captures altPlay, so the card combat scene gets the same flag every time it is
    /// built.
    /// </summary>
    public static void RegisterAll(bool altPlay)
    {
        SceneManager.Register("Overworld", Overworld);
        SceneManager.Register("CardCombatDemo", () => CardCombatDemo(altPlay));
        SceneManager.Register("CauldronDemo", CauldronDemo);
        SceneManager.Register("SuckDemo", SuckDemo);
    }

    /// <summary>
    /// The parent is set before the position, so x and y are relative to it: under the rig at z
    /// -10, a child at (0, 0) sits at world (0, 0, -10).
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", Transform parent = null)
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        return gameObject;
    }

    /// <summary>An object with a body, a circle collider and a sprite.</summary>
    static GameObject Solid(string name, float x, float y, string tag = "Untagged", Transform parent = null)
    {
        var gameObject = Make(name, x, y, tag, parent);
        gameObject.AddComponent<Rigidbody2D>();
        gameObject.AddComponent<CircleCollider2D>();
        gameObject.AddComponent<SpriteRenderer>();
        return gameObject;
    }

    /// <summary>Sets a field as the inspector does, private [SerializeField] ones included.</summary>
    static void Set(object script, string field, object value)
    {
        // GetField gives null for a name the type doesn't declare, so a misspelled name throws
        // NullReferenceException here, and a value the field can't hold makes SetValue throw.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }

    static Transform Prefabs()
    {
        // Its children drop out of finds and contact checks because activeInHierarchy follows the
        // parent. Each child keeps activeSelf true, so an Object.Instantiate copy placed outside
        // this root comes out active.
        var prefabs = Make("Prefabs", 0, 0);
        prefabs.SetActive(false);
        return prefabs.transform;
    }

    static Transform CameraRig()
    {
        var rig = Make("Camera Rig", 0, 0);
        // With the camera at the rig's origin, screen point (0, 0) maps to world (0, 0, -10).
        rig.transform.position = new Vector3(0, 0, -10);
        // Tagged MainCamera so Camera.main finds it; the method returns the camera's transform,
        // not the rig's.
        var camera = Make("Main Camera", 0, 0, "MainCamera", rig.transform);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraShake>();
        return camera.transform;
    }

    static T Ui<T>(string name) where T : Component, new()
    {
        // Each UI element is its own root object at the origin.
        return Make(name, 0, 0).AddComponent<T>();
    }

    static void Overworld()
    {
        // Tilted, so that the beacon's label has something to follow.
        CameraRig().forward = new Vector3(0, 0.6f, 0.8f);
        // The candle and note pyramid are built under the inactive root, so they take no part in
        // play until copied.
        var prefabs = Prefabs();
        var candle = Solid("Candle", 0, 0, "Candle", prefabs);
        candle.AddComponent<Candle>();
        var pyramid = Make("Note Pyramid", 0, 0, parent: prefabs);
        var roulette = pyramid.AddComponent<NotePyramidRoulette>();
        roulette.UnselectedColor = new Color(0.5f, 0.5f, 0.5f, 1);
        roulette.Options = new GameObject[8];
        for (int i = 0; i < roulette.Options.Length; i++)
        {
            // Eight notes one unit apart, centred on the pyramid: i - 3.5 gives -3.5 for Note 1
            // through 3.5 for Note 8.
            roulette.Options[i] = Make("Note " + (i + 1), i - 3.5f, 0, parent: pyramid.transform);
            roulette.Options[i].AddComponent<SpriteRenderer>();
        }

        // Every player script sits on this one object, next to the body, collider and renderer
        // from Solid.
        var player = Solid("Player", 0, 0, "Player");
        player.AddComponent<AudioSource>();
        var dust = player.AddComponent<ParticleSystem>();
        var character = player.AddComponent<Character>();
        player.AddComponent<VacuumAbility>();
        var inventory = player.AddComponent<Inventory>();
        var ui = player.AddComponent<UIManager>();
        // CandlePrefab gets the template under the inactive root, not a live candle.
        Set(player.AddComponent<CandleManager>(), "CandlePrefab", candle);
        // Three wing images in order, then the ctrl and alt images.
        Set(ui, "WingImages", new[] { Ui<Image>("Wing 1"), Ui<Image>("Wing 2"), Ui<Image>("Wing 3") });
        Set(ui, "ctrlImage", Ui<Image>("Ctrl"));
        Set(ui, "altImage", Ui<Image>("Alt"));
        // The particle system and inventory given here are the player's own components.
        character.particleSystem = dust;
        character.inventory = inventory;
        // The clip and sprites carry only names, and those names are what Show and the audio line
        // print.
        character.pickupSound = new AudioClip { name = "pickup" };
        character.SuckingSprite = new Sprite { name = "sucking" };
        character.WalkingSprite = new Sprite { name = "walking" };
        character.StandingSprite = new Sprite { name = "standing" };

        var combat = Make("Combat Manager", 0, 0);
        var combatManager = combat.AddComponent<CombatManager>();
        // The manager gets the player, a distAbovePlayer of 10 and the note pyramid template as
        // CombatSystemPrefab.
        Set(combatManager, "Player", player);
        Set(combatManager, "distAbovePlayer", 10);
        Set(combatManager, "CombatSystemPrefab", pyramid);
        // Character gets the manager's GameObject, not the CombatManager script.
        character.CombatManager = combat;

        // Collectables sit on the x axis at 3, 6 and 9, each with intensity 3.
        Collectable("Citrus", 3, SmellObject.Note_Category.Citrus);
        Collectable("Floral", 6, SmellObject.Note_Category.Floral);
        Collectable("Wooded", 9, SmellObject.Note_Category.Wooded);

        // The fire at (0, -4) plays its particles from the start, and its Flame child sits at the
        // same point.
        var fire = Solid("Fire", 0, -4);
        fire.AddComponent<FireyObject>();
        fire.AddComponent<ParticleSystem>().Play();
        Make("Flame", 0, 0, parent: fire.transform);

        var beacon = Make("Beacon", 0, -8);
        // The beacon has a collider but no body, and its sprite starts as the unlit one.
        beacon.AddComponent<CircleCollider2D>();
        var beaconScript = beacon.AddComponent<Beacon>();
        beaconScript.unlitBeacon = new Sprite { name = "unlit beacon" };
        beaconScript.litBeacon = new Sprite { name = "lit beacon" };
        beacon.AddComponent<SpriteRenderer>().sprite = beaconScript.unlitBeacon;
        beaconScript.LightUpArea = Make("Light Area", 0, 0, parent: beacon.transform);
        // The light area starts inactive and scaled to zero.
        beaconScript.LightUpArea.transform.localScale = Vector3.zero;
        beaconScript.LightUpArea.SetActive(false);
        // One unit above the beacon, at world (0, -7).
        Make("Beacon Label", 0, 1, parent: beacon.transform).AddComponent<Billboard>();

        // Enemies on both sides of the player's start: Harv at x -10 with speed 2, and Dark Cletus
        // at x 15 with speed 3.
        Set(Solid("Harv", -10, 0, "Enemy").AddComponent<Harv>(), "speed", 2);
        Set(Solid("Dark Cletus", 15, 0, "Enemy").AddComponent<DarkCletus>(), "speed", 3);
    }

    static void Collectable(string name, float x, SmellObject.Note_Category note)
    {
        var smell = Solid(name, x, 0, "Collectable").AddComponent<SmellObject>();
        smell.note = note;
        smell.intensity = 3;
    }

    static void CardCombatDemo(bool altPlay)
    {
        CameraRig();
        var prefabs = Prefabs();
        var bullet = Make("Stank Bullet", 0, 0, parent: prefabs);
        // A trigger collider and no body, so its contacts send OnTriggerEnter2D rather than
        // OnCollisionEnter2D.
        bullet.AddComponent<CircleCollider2D>().isTrigger = true;
        bullet.AddComponent<StankBullet>().speed = 10;

        var cauldron = Solid("Cauldron", 0, 0, "Beacon");
        // The collider radius is raised from the default 0.5 to 1.
        cauldron.GetComponent<CircleCollider2D>().radius = 1;
        // The manager lives on the cauldron itself, and Program.Read finds it for EndTurn and
        // ResetScene.
        var manager = cauldron.AddComponent<CardCombatManager>();
        manager.AltPlay = altPlay;
        // The big candle at (0, 3) starts inactive.
        manager.BigCandle = Make("Big Candle", 0, 3);
        manager.BigCandle.AddComponent<CircleCollider2D>();
        manager.BigCandle.SetActive(false);
        manager.CauldonGoop = Make("Goop", 0, 0);
        manager.CauldonGoop.AddComponent<CauldronSoup>();
        manager.EnemyHPText = Ui<Text>("Enemy HP");
        manager.StankMeter = Ui<Text>("Stank Meter");
        manager.StankBullet = bullet;

        // Slots along y -4 at x -4, 0 and 4, with damage rising 5, 8, 12 from Top to Base.
        CardSlot(prefabs, -4, CardTier.Top, 5);
        CardSlot(prefabs, 0, CardTier.Mid, 8);
        CardSlot(prefabs, 4, CardTier.Base, 12);
        // An enemy with no script, only what Solid adds.
        Solid("Enemy", 0, 6, "Enemy");
    }

    static void CardSlot(Transform prefabs, float x, CardTier tier, int damage)
    {
        // The card template is a solid tagged Candle at the prefab root's origin; the slot at (x,
        // -4) holds only a reference to it.
        var card = Solid("Scent Card " + tier, 0, 0, "Candle", prefabs);
        var scentCard = card.AddComponent<ScentCard>();
        scentCard.Tier = tier;
        scentCard.Damage = damage;
        Make("Card Slot", x, -4, "CardSpawner").AddComponent<SpawnCard>().ScentCard = card;
    }

    static void CauldronDemo()
    {
        CameraRig();
        var cauldron = Solid("Cauldron", 0, 0, "Beacon");
        cauldron.GetComponent<CircleCollider2D>().radius = 1;
        // Here the manager has its own object, and its goop gets no script.
        var manager = Make("Cauldron Manager", 0, 0).AddComponent<NewCombatManager>();
        manager.BigCandle = Make("Big Candle", 0, 0);
        manager.BigCandle.SetActive(false);
        manager.CauldonGoop = Make("Goop", 0, 0);
        // Red at (-4, -4) and blue at (4, -4).
        ScentItem("Red Scent", -4, Color.red);
        ScentItem("Blue Scent", 4, Color.blue);
        // A body and collider but, unlike Solid, no renderer.
        var enemy = Make("Enemy", 0, 6, "Enemy");
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<CircleCollider2D>();
    }

    static void ScentItem(string name, float x, Color color)
    {
        // A collider and sprite but no body.
        var item = Make(name, x, -4, "Candle");
        item.AddComponent<ScentObject>();
        item.AddComponent<CircleCollider2D>();
        item.AddComponent<SpriteRenderer>().color = color;
    }

    static void SuckDemo()
    {
        CameraRig();
        // Uses 3D bodies only: the vacuum and dust at x 5 and -7, with no colliders or renderers.
        var vacuum = Make("Vacuum", 0, 0);
        vacuum.AddComponent<Rigidbody>();
        vacuum.AddComponent<SuckObjects>();
        Make("Dust", 5, 0).AddComponent<Rigidbody>();
        Make("Dust", -7, 0).AddComponent<Rigidbody>();
    }
}

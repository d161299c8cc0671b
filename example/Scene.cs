/*
 * Builds a complete play session from code. Build resets the host session, platform, random seed
 * and the view counter, then creates the weapon prefabs and fills the info components' private
 * fields by reflection, matching field names to prefab names. It then adds the networked services
 * and the game manager, lays out the UI, and builds the world and both players. Child, At, Text,
 * Image and Net create and place objects, and Host.Set writes fields by name. All and Find walk
 * the finished hierarchy depth first, so commands can reach any object by name or path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game scene on the stand-ins, as Unity would load it: UI, scene services, prefabs,
/// world and both players. Every UI object sits at its screen position (the canvases at the
/// screen centre of 1920x1080, as UISetting sets it).
/// </summary>
public static class Scene
{
    /// <summary>The base weapons of ItemInfo with their store prices.</summary>
    public static readonly (string name, int price)[] Shop =
    {
        ("BaseGunBlue", 100), ("BaseGunPink", 150), ("BaseGunBlack", 200), ("BaseGunYellow", 250), ("BaseGunMilitary", 300),
        ("axe", 100), ("cudel", 120), ("sword", 150), ("hammer", 180), ("mace", 200),
    };
    /// <summary>
    /// These names are not in Shop, so Build gives their prefabs a price of 0.
    /// </summary>
    public static readonly string[] Uniques = { "Staff", "Dagger", "DragonBlade", "SkeletonStaff", "DoubleAxe", "Cannon", "FlameThrower", "SubMachineGun", "Shield" };
    /// <summary>
    /// Player gives each of these animator states an AnimEndTempParts behaviour.
    /// </summary>
    static readonly string[] attackTriggers =
    {
        "AttackBaseGun", "AttackSubMachineGun", "AxeAttack", "CudelAttack", "SwordAttack", "HammerAttack", "MaceAttack",
        "DaggerAttack", "DragonBladeAttack", "DoubleAxeAttack", "StaffAttack", "Reload", "ReloadCancle",
    };
    /// <summary>
    /// Only the ParticleInfo fields listed here get a hit script and a trigger sphere in Effect;
    /// the other effects get neither.
    /// </summary>
    static readonly Dictionary<string, Type> effectHits = new Dictionary<string, Type>
    {
        ["staff_Effect"] = typeof(StaffEffectColisionDetection), ["dagger_Effect"] = typeof(DaggerEffectCollisionDetection),
        ["dragonBlade_Effect"] = typeof(DragonBladeEffectColisionDetection), ["skeletonStaff_Effect"] = typeof(SkeletonStaffCollisionDetection),
        ["doubleAxe_Effect"] = typeof(DoubleAxeCollisionDetection), ["cannon_Effect"] = typeof(FireBall),
        ["flameThrower_Effect"] = typeof(FlameThrowerCollisionDetection),
    };
    /// <summary>
    /// The last PhotonView ID handed out by Net. Build resets it, so the IDs run GoldIncreaser 1,
    /// SpawnUnique 2, DeadManager 3, Me 4, Other 5.
    /// </summary>
    static int viewId;

    /// <summary>
    /// A fresh play session with the whole scene built; no frame has run yet. Returns this client's
    /// player and the other player's avatar.
    /// </summary>
    public static (GameObject me, GameObject other) Build(int seed = 1)
    {
        Host.NewPlaySession(typeof(PlayerController).Assembly);
        Application.platform = RuntimePlatform.Android;
        // With the same seed, UnityEngine.Random gives the same sequence on every run.
        UnityEngine.Random.InitState(seed);
        viewId = 0;

        // Unique names find no Shop entry, so FirstOrDefault yields the default tuple and its
        // price is 0. A duplicate name would make ToDictionary throw.
        var prefabs = Shop.Select(s => s.name).Concat(Uniques).ToDictionary(n => n, n => Weapon(n, Shop.FirstOrDefault(s => s.name == n).price));
        var info = Child(null, "GameInfo", typeof(ItemInfo), typeof(ParticleInfo), typeof(SoundInfo));
        // A field takes the prefab of its own name or, failing that, of its capitalised name: a
        // field "dagger" would get the prefab "Dagger". If neither exists, the indexer throws.
        foreach (var f in Fields<GameObject>(typeof(ItemInfo)))
            Host.Set(info.GetComponent<ItemInfo>(), f, prefabs.TryGetValue(f, out var p) ? p : prefabs[Cap(f)]);
        foreach (var f in Fields<GameObject>(typeof(ParticleInfo)))
            Host.Set(info.GetComponent<ParticleInfo>(), f, Effect(f));
        // The clip is named after its field without "Sound_", so a field "Sound_Fire" gets a clip
        // "Fire".
        foreach (var f in Fields<AudioClip>(typeof(SoundInfo)))
            Host.Set(info.GetComponent<SoundInfo>(), f, new AudioClip(f.Replace("Sound_", "")));
        // These three services are this client's, because mine is true.
        Net("GoldIncreaser", true, typeof(GoldIncreaser));
        Net("SpawnUnique", true, typeof(SpawnUnique));
        Net("DeadManager", true, typeof(DeadManager));
        Child(null, "GameManager", typeof(TanksMP.GameManager), typeof(ExitGame), typeof(UISetting), typeof(MyGameManager));

        Ui(prefabs);

        Box("Ground", 0, new Vector3(-60, 0.1f, 20), new Vector3(200, 1, 200));   // top at y 0.6
        Box("Wall", 11, new Vector3(-60, 2, 8), new Vector3(20, 4, 1));          // behind this client's player
        // The collider's centre is 0.6 up and its height is 2, so its bottom is at 1 + 0.6 - 1 =
        // 0.6, the ground's top. Other faces 180 degrees, back toward Me.
        var me = Player("Me", new Vector3(-60, 1, 15), 0, true);                  // faces the spawn point (-60, 1, 21)
        var other = Player("Other", new Vector3(-59, 1, 27), 180, false);        // where my camera looks, 15.5 ahead
        return (me, other);
    }

    static void Ui(Dictionary<string, GameObject> prefabs)
    {
        // Canvases sit at the screen centre, so each child's local position is its offset from
        // (960, 540). The tags let code find objects by tag.
        var canvas = At(Child(null, "TankCanvas"), 960, 540, "TankCanvas");
        Child(canvas, "Disconnect").SetActive(false);
        Text(canvas, "Gold", "Gold").gameObject.AddComponent<Animator>();
        Text(canvas, "OverlapEquipText", "OverlapEquipText");
        Text(canvas, "actionText");
        Text(canvas, "SpawnText");
        Image(canvas, "SpawnImage", 0);
        Child(canvas, "CrossHair", typeof(Animator), typeof(CrossHair));
        var drag = Child(canvas, "DragSlot", typeof(DragSlot));
        // The drag image starts at alpha 0.
        Host.Set(drag.GetComponent<DragSlot>(), "itemImage", Image(drag, "DragImage", 0));

        var counter = Child(canvas, "BulletCountUI", typeof(BulletCountUI));
        var current = Text(counter, "CurrentBullet");
        var carry = Text(counter, "CarryBullet");
        carry.gameObject.AddComponent<Animator>();
        Host.Set(counter.GetComponent<BulletCountUI>(), "text_CurrentBulletCount", current);
        Host.Set(counter.GetComponent<BulletCountUI>(), "text_CarryBulletCount", carry);
        // The button sits at screen (1660, 440). BulletCharge shares the carry Text with
        // BulletCountUI.
        var charge = At(Child(canvas, "Charge", typeof(BulletCharge)), 700, -100, "ChargeButton");
        charge.GetComponent<BulletCharge>().carryBulletText = carry;
        Child(charge, "ChargeIcon");
        Child(charge, "ChargeArrow").SetActive(false);
        // The button sits at screen (1760, 440), and its slider starts hidden.
        var reload = At(Child(canvas, "Reload", typeof(BulletReload)), 800, -100, "ReloadUI");
        Child(reload, "ReloadSlider", typeof(Slider)).SetActive(false);
        At(Child(canvas, "Store", typeof(Store)), 850, 450);

        At(Child(canvas, "FireR", typeof(FireTouchR)), 800, -300);
        // The FireLeft holder is shown, but its FireTouchL child starts hidden, so the "down
        // FireL" command fails in Shown until the game shows it.
        var fireL = At(Child(canvas, "FireLeft"), 600, -300, "FireL");
        At(Child(fireL, "FireL", typeof(FireTouchL)), 0, 0).SetActive(false);
        At(Child(canvas, "Jump", typeof(TouchJump)), 850, -150);
        var equipTouch = At(Child(canvas, "EquipTouchUI"), 300, 0, "EquipTouch");
        var touchImage = Child(equipTouch, "EquipTouch", typeof(Image), typeof(EquipTouch));
        // The EquipTouch component points at its own object, which starts hidden.
        Host.Set(touchImage.GetComponent<EquipTouch>(), "go_EquipTouchImage", touchImage);
        touchImage.SetActive(false);
        var zone = Child(canvas, "MoveTouchZone", typeof(MoveTouchZone));
        // MoveTouchZone stays at the canvas origin, so the background lands at screen (300, 300).
        // The knob is left at the background's centre.
        var back = At(Child(zone, "JoystickBack", typeof(RectTransform), typeof(MoveJoystick)), -660, -240);
        ((RectTransform)back.transform).sizeDelta = new Vector2(200, 200);
        var knob = Child(back, "Joystick", typeof(RectTransform));
        Host.Set(back.GetComponent<MoveJoystick>(), "rect_BackGround", back.transform);
        Host.Set(back.GetComponent<MoveJoystick>(), "rect_Joystick", knob.transform);
        Host.Set(zone.GetComponent<MoveTouchZone>(), "backGround", back);
        Child(canvas, "CameraTouchMove", typeof(CameraTouchMove));

        // The Base panel is centred at screen (660, 140) and the Unique panel at (1260, 140).
        Inventory<InventoryBase, BaseSlot>(canvas, "InventoryBase", "Base", 4, -300);
        Inventory<InventoryUnique, UniqueSlot>(canvas, "InventoryUnique", "Unique", 3, 300);

        var storeCanvas = At(Child(null, "StoreCanvas"), 960, 540, "StoreCanvas");
        var storeImage = Child(storeCanvas, "StoreImage");
        for (int i = 0; i < Shop.Length; i++)
        {
            var (name, price) = Shop[i];
            // Five columns at x -300, -150, 0, 150 and 300, in two rows at y 200 and 50. For
            // example, i = 7 ("sword") lands at x 0, y 50, which is screen (960, 590).
            var entry = At(Child(storeImage, name, typeof(Image), typeof(EquipStore)), 150 * (i % 5) - 300, i < 5 ? 200 : 50);
            Host.Set(entry.GetComponent<EquipStore>(), "itemPrice_text", Text(entry, name + "Price"));
            // The weapon's class is added to the entry but kept disabled; it serves as the entry's
            // item data and its link to the prefab.
            var item = (Item)entry.AddComponent(GameType(name));
            item.enabled = false;
            Describe(item, name, price);
            item.go_ItemPrefab = prefabs[name];
        }
        // The store and the description both start closed, as Commands.Screen reports them.
        storeImage.SetActive(false);
        var description = Child(storeCanvas, "DescriptionImage", typeof(DescriptionImage));
        Host.Set(description.GetComponent<DescriptionImage>(), "image", Image(description, "DescriptionPicture", 1));
        Host.Set(description.GetComponent<DescriptionImage>(), "itemDesc", Text(description, "DescriptionText"));
        // Tapping "Buy" calls TouchEquipStore on its parent, this DescriptionImage.
        At(Child(description, "Buy"), 0, -200);
        description.SetActive(false);
    }

    /// <summary>An inventory panel (its rect centred on the screen position) with a grid of n slots named "0".."n-1".</summary>
    static void Inventory<TInventory, TSlot>(GameObject canvas, string name, string grid, int n, float x) where TInventory : Inventory where TSlot : Slot
    {
        var panel = At(Child(canvas, name, typeof(RectTransform), typeof(TInventory)), x, -400);
        var rect = (RectTransform)panel.transform;
        // Each slot is 100 wide, so Base (n = 4) spans screen x 460..860 and Unique spans
        // 1110..1410. The drag command's release point at x 960 lies outside both.
        rect.sizeDelta = new Vector2(100 * n, 100);
        var gridObject = Child(panel, grid);
        var inventory = panel.GetComponent<TInventory>();
        Host.Set(inventory, "go_GridSetting", gridObject);
        // The inventory holds one item place per slot.
        inventory.items = new Item[n];
        // All slots of one inventory share these two sprites, and Commands.Slots compares a slot's
        // sprite with ActivateSlotImage by reference to mark it with "*".
        Sprite plain = new Sprite("Slot"), active = new Sprite("SlotActive");
        for (int i = 0; i < n; i++)
        {
            // The slots are centred on the panel: for n = 4, x is -150, -50, 50 and 150; for n =
            // 3, it is -100, 0 and 100. Their names "0", "1" and so on make paths such as "Base/2"
            // work.
            var slot = At(Child(gridObject, i.ToString(), typeof(Image), typeof(TSlot)), 100 * i - 50 * (n - 1), 0).GetComponent<TSlot>();
            slot.SlotImage = plain;
            slot.ActivateSlotImage = active;
            slot.GetComponent<Image>().sprite = plain;
            // The item image starts at alpha 0, and the count badge starts hidden.
            slot.itemImage = Image(slot.gameObject, "ItemImage", 0);
            var count = Child(slot.gameObject, "CountImage", typeof(Image));
            Host.Set(slot, "text_Count", Text(count, "Count"));
            Host.Set(slot, "go_CountImage", count);
            Host.Set(slot, "rect_Inventory", rect);
            count.SetActive(false);
        }
    }

    /// <summary>A player avatar: this client's (mine) or the other player's as this client sees it.</summary>
    static GameObject Player(string name, Vector3 position, float facing, bool mine)
    {
        // Net puts the PhotonView first. The mine flag decides isMine, and the Start methods of
        // WeaponManager and WeaponController set their static instance only when isMine is true.
        var player = Net(name, mine, typeof(Rigidbody), typeof(BoxCollider), typeof(Animator), typeof(PlayerController), typeof(WeaponManager),
            typeof(WeaponController), typeof(TanksMP.Player), typeof(MyPlayer));
        player.tag = "Player";
        player.layer = 8;
        player.transform.position = position;
        player.transform.rotation = Quaternion.Euler(0, facing, 0);
        var box = player.GetComponent<BoxCollider>();
        box.size = new Vector3(1, 2, 1);
        box.center = new Vector3(0, 0.6f, 0);   // pivot inside, 0.4 above the box's bottom
        // Over the right shoulder, 4 units out (CameraController keeps that distance).
        Child(player, "Camera", typeof(Camera), typeof(CameraController)).transform.localPosition = new Vector3(1, 1.2f, -3.6824f);
        var right = Child(player, "EquipPointR");
        right.transform.localPosition = new Vector3(0.4f, 1.2f, 0.3f);
        var left = Child(player, "EquipPointL");
        left.transform.localPosition = new Vector3(-0.4f, 1.2f, 0.3f);
        // The hands are 0.4 to each side, 1.2 up and 0.3 forward of the player's pivot.
        Host.Set(player.GetComponent<WeaponManager>(), "equipPointR", right.transform);
        Host.Set(player.GetComponent<WeaponManager>(), "equipPointL", left.transform);
        var animator = player.GetComponent<Animator>();
        foreach (var trigger in attackTriggers)
            animator.AddStateBehaviour(trigger, new AnimEndTempParts(), 0.5f);
        animator.AddEvent("IsWalk", 0.4f, "FootStepLeft", "FootStepRight");
        return player;
    }

    /// <summary>A weapon prefab under its ItemInfo name, with its class and plain stats.</summary>
    static GameObject Weapon(string name, int price)
    {
        var prefab = Host.Prefab(name);
        // The component class is the capitalised name, so "axe" gets the class Axe.
        var weapon = (Weapon)prefab.AddComponent(GameType(name));
        Describe(weapon, name, price);
        // There are four stat sets: base guns, base melee weapons, unique guns, and everything
        // else.
        if (weapon is BaseDistanceWeapon)
            Stats(weapon, 100f, 20, 0.2f, ("reloadTime", 1f), ("reloadBulletCount", 30), ("currentBulletCount", 30), ("carryBulletCount", 60));
        else if (weapon is BaseCloseWeapon)
            Stats(weapon, 4f, 30, 0.5f, ("attackDelay", 0.3f), ("viewAngle", 90f));
        else if (weapon is UniqueDistanceWeapon)
            Stats(weapon, 100f, 30, 1f, ("reloadBulletCount", 10), ("currentBulletCount", 10));
        else
            Stats(weapon, 10f, 40, 1f, ("attackDelay", 1f), ("attackDelayA", 0.3f), ("attackDelayB", 0.2f));
        // Base weapons get a muzzle 0.5 ahead, which serves as both the muzzle and the flash
        // object. Every other weapon becomes a unique item with an Equip component and a trigger
        // sphere of radius 2.
        if (weapon is BaseWeapon)
        {
            var muzzle = Child(prefab, "Muzzle");
            muzzle.transform.localPosition = new Vector3(0, 0, 0.5f);
            Host.Set(weapon, "muzzle", muzzle);
            Host.Set(weapon, "go_muzzleFlash", muzzle);
        }
        else
        {
            weapon.itemTypeString = "Unique";
            prefab.AddComponent<Equip>();
            Trigger(prefab, 2);
        }
        return prefab;
    }

    /// <summary>
    /// Host.Set writes each field by name. The extra pairs cover fields that only some weapon
    /// classes have, typed as the literals show: 1f for a float, 30 for an int.
    /// </summary>
    static void Stats(Weapon weapon, float range, int damage, float fireRate, params (string field, object value)[] more)
    {
        Host.Set(weapon, "range", range);
        Host.Set(weapon, "damage", damage);
        Host.Set(weapon, "fireRate", fireRate);
        foreach (var (field, value) in more)
            Host.Set(weapon, field, value);
    }

    /// <summary>
    /// Prefabs and store entries both pass through here, so they share a name, price and sprite.
    /// For example, the description reads "sword: 150 gold".
    /// </summary>
    static void Describe(Item item, string name, int price)
    {
        Host.Set(item, "price", price);
        item.itemType = Item.ItemType.Equipment;
        item.itemName = name;
        item.itemImage = new Sprite(name);
        item.itemDesc = name + ": " + price + " gold";
    }

    /// <summary>An effect prefab of ParticleInfo; the unique weapons' effects deal their damage through a trigger.</summary>
    static GameObject Effect(string field)
    {
        // A listed effect gets its hit script and a trigger of radius 7 (staff), 0.5 (doubleAxe)
        // or 2 (the rest); any other effect is left as a plain prefab.
        var prefab = Host.Prefab(field);
        if (effectHits.TryGetValue(field, out var script))
        {
            prefab.AddComponent(script);
            // Staff's effect starts 5 above the hit; DoubleAxe's grows from small.
            Trigger(prefab, field == "staff_Effect" ? 7 : field == "doubleAxe_Effect" ? 0.5f : 2);
        }
        return prefab;
    }

    static void Trigger(GameObject go, float radius)
    {
        var sphere = go.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = radius;
    }

    /// <summary>An object with a PhotonView, this client's (mine) or not, and the given components.</summary>
    static GameObject Net(string name, bool mine, params Type[] components)
    {
        // The components are added with the PhotonView first, and each call takes the next view
        // ID.
        var go = new GameObject(name, components.Prepend(typeof(PhotonView)).ToArray());
        var view = go.GetComponent<PhotonView>();
        view.isMine = mine;
        view.viewID = ++viewId;
        return go;
    }

    static void Box(string name, int layer, Vector3 position, Vector3 size)
    {
        var go = Child(null, name, typeof(BoxCollider));
        go.layer = layer;
        go.transform.position = position;
        go.GetComponent<BoxCollider>().size = size;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        // SetParent with false keeps the local position, which starts at the origin, so a child
        // that At does not place sits on its parent's position.
        var go = new GameObject(name, components);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        return go;
    }

    static GameObject At(GameObject go, float x, float y, string tag = null)
    {
        // Only x and y are set; z is 0 for every UI object.
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null)
            go.tag = tag;
        return go;
    }

    static Text Text(GameObject parent, string name, string tag = null)
    {
        var text = At(Child(parent, name, typeof(Text)), 0, 0, tag).GetComponent<Text>();
        // The text starts empty, so Commands.Screen lists it only once the game writes to it.
        text.text = string.Empty;
        return text;
    }

    static Image Image(GameObject parent, string name, float alpha)
    {
        var image = Child(parent, name, typeof(Image)).GetComponent<Image>();
        image.color = new Color(1, 1, 1, alpha);
        return image;
    }

    /// <summary>
    /// Only non-public instance fields declared on the type itself and of exactly type T are
    /// returned; public and inherited fields are skipped.
    /// </summary>
    static IEnumerable<string> Fields<T>(Type type) =>
        type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(T)).Select(f => f.Name);

    /// <summary>
    /// An empty name throws here.
    /// </summary>
    static string Cap(string name) => char.ToUpper(name[0]) + name.Substring(1);

    /// <summary>
    /// Returns null when the game assembly has no top-level type of that name.
    /// </summary>
    static Type GameType(string name) => typeof(PlayerController).Assembly.GetType(Cap(name));

    /// <summary>All objects of the scene, inactive ones too, depth first.</summary>
    public static IEnumerable<GameObject> All() => Host.SceneRoots.SelectMany(r => Tree(r.transform));

    /// <summary>
    /// Pre-order: the object first, then each child's subtree in child order.
    /// </summary>
    static IEnumerable<GameObject> Tree(Transform t) =>
        new[] { t.gameObject }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Tree(t.GetChild(i))));

    /// <summary>An object by name, or by a path of names ("Base/0": the child "0" of "Base"); null when there is none.</summary>
    public static GameObject Find(string path)
    {
        // The first name is matched anywhere in the scene, inactive objects included, and the
        // first match in depth-first order wins. Each further name must be a direct child; a
        // missing step makes the result null.
        var names = path.Split('/');
        var go = All().FirstOrDefault(g => g.name == names[0]);
        foreach (var name in names.Skip(1))
            go = go == null ? null : go.transform.Find(name)?.gameObject;
        return go;
    }
}

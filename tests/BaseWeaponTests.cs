/*
 * Checks buying, equipping, switching, dragging slots, selling and firing through the same
 * scripted taps, drags and waits a player would use, reading results from the screen text, printed
 * sounds, gold and the right hand's children. Buy is shared with AmmoTests and leaves the store
 * open, so a later drag out of a slot sells; tests that must not sell first close the store with
 * another tap. Slots are named Base/0 to Base/3, and a star on the screen marks the equipped one.
 * Each Game is disposed through the test's using.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class BaseWeaponTests
{
    /// <summary>Buys the weapons through the store's taps; the store is left open.</summary>
    internal static Game Buy(Game game, params string[] names)
    {
        // Tapping Store toggles it, so the helper taps only when the store is closed, and calling
        // Buy twice in a row never closes it.
        if (!Store.instance.IsStoreActivate)
            game.Do("tap Store");
        foreach (string name in names)
            game.Do("tap " + name, "tap Buy");
        return game;
    }

    /// <summary>
    /// Weapon clones hang under this point, and the tests find each one by its clone name.
    /// </summary>
    static Transform HandR => WeaponManager.instance.GetEquipPointR();

    [Fact]
    public void BuyingTakesThePriceAndEquipsOrRefuses()
    {
        using var game = new Game();
        // The starting 501 gold less 100 leaves 401. The first purchase fills slot 0 and is
        // equipped at once.
        Buy(game, "BaseGunBlue");
        Assert.Contains("Sound: Buy", game.Printed());
        Assert.Equal(401, InventoryBase.instance.GetGold());
        Assert.Contains("Gold: 401\n", game.Screen);
        Assert.Contains("Base: 0=BaseGunBlue* 1=- 2=- 3=-", game.Screen);
        Assert.Contains("right BaseGunBlue(Clone)", game.Screen);

        game.Do("tap BaseGunBlue", "tap Buy");
        Assert.Contains("Sound: OverlapEquip", game.Printed());
        Assert.Contains("OverlapEquipText: Overlap Equip!", game.Screen);
        // The military gun costs 300 (401 down to 101). It goes to the next free slot without
        // replacing the gun in hand.
        Buy(game, "BaseGunMilitary");
        Assert.Equal(101, InventoryBase.instance.GetGold());
        Assert.Contains("Base: 0=BaseGunBlue* 1=BaseGunMilitary 2=- 3=-", game.Screen);
        Assert.Contains("right BaseGunBlue(Clone)", game.Screen);

        // After one more second gold is 102, still too little for the mace, and the refusal leaves
        // the gold untouched.
        game.Do("wait 1.5", "tap mace", "tap Buy");
        Assert.Contains("OverlapEquipText: No Money!", game.Screen);
        Assert.Equal(102, InventoryBase.instance.GetGold());

        InventoryBase.instance.SetGold(1000);
        // From 1000, the axe and sword together cost 250 and fill slots 2 and 3. With all four
        // slots taken, the hammer is neither paid for nor put in the hand.
        Buy(game, "axe", "sword", "hammer");
        Assert.Equal(750, InventoryBase.instance.GetGold());
        Assert.Contains("Base: 0=BaseGunBlue* 1=BaseGunMilitary 2=axe 3=sword", game.Screen);
        Assert.Null(HandR.Find("hammer(Clone)"));
    }

    [Fact]
    public void TappingASlotSwitchesWeaponsUnlessCoolingDown()
    {
        using var game = new Game();
        Buy(game, "BaseGunBlue", "axe").Do("tap Store", "tap Base/1");
        Assert.Contains("Base: 0=BaseGunBlue 1=axe* 2=- 3=-", game.Screen);
        Assert.Contains("right axe(Clone)", game.Screen);
        Assert.False(HandR.Find("BaseGunBlue(Clone)").gameObject.activeSelf);

        // A switch tapped right after firing is ignored; 0.5 s later the same tap works.
        game.Do("down FireR", "up FireR", "tap Base/0");
        Assert.Contains("right axe(Clone)", game.Screen);
        game.Do("wait 0.5", "tap Base/0", "down FireR", "up FireR", "wait 0.2", "tap Reload");
        Assert.True(WeaponManager.instance.currentWeaponR.GetIsReload());
        // Switching during a reload cancels it through the ReloadCancle trigger, and nothing is
        // refilled, so the gun keeps 29 and 60.
        game.Do("tap Base/1", "wait 1");
        Assert.Contains("Base: 0=BaseGunBlue 1=axe* 2=- 3=-", game.Screen);
        Assert.Contains("ReloadCancle", game.Me.GetComponent<Animator>().triggers);
        var gun = HandR.Find("BaseGunBlue(Clone)").GetComponent<BaseDistanceWeapon>();
        Assert.False(gun.GetIsReload());
        Assert.Equal((29, 60), (gun.GetCurrentBulletCount(), gun.GetCarryBulletCount()));
    }

    [Fact]
    public void DraggingSlotsSwapsThemAndTheEquippedIndexFollows()
    {
        using var game = new Game();
        // Dragging onto an empty slot moves the item, and dragging onto a full one swaps the two.
        // In both cases the held weapon's inventoryIdx follows it to its new slot.
        Buy(game, "BaseGunBlue", "axe").Do("tap Store", "drag Base/0 Base/2");
        Assert.Contains("Base: 0=- 1=axe 2=BaseGunBlue* 3=-", game.Screen);
        Assert.Equal(2, WeaponManager.instance.currentWeaponR.inventoryIdx);
        game.Do("drag Base/2 Base/1");
        Assert.Contains("Base: 0=- 1=BaseGunBlue* 2=axe 3=-", game.Screen);
        Assert.Equal(1, WeaponManager.instance.currentWeaponR.inventoryIdx);
    }

    [Fact]
    public void DraggingOutWhileTheStoreIsOpenSells()
    {
        using var game = new Game();
        // The first drag out happens with the store closed and changes nothing. Once the store is
        // reopened, the same drag sells for 50, half the price, taking 401 to 451, empties the
        // hand and removes the clone.
        Buy(game, "BaseGunBlue").Do("tap Store", "drag Base/0 out");
        Assert.Contains("Base: 0=BaseGunBlue* 1=- 2=- 3=-", game.Screen);
        game.Printed();
        game.Do("tap Store", "drag Base/0 out");
        Assert.Contains("Sound: Sold", game.Printed());
        Assert.Equal(451, InventoryBase.instance.GetGold());
        Assert.Contains("Base: 0=- 1=- 2=- 3=-", game.Screen);
        Assert.Contains("right -", game.Screen);
        Assert.Null(HandR.Find("BaseGunBlue(Clone)"));
    }

    [Fact]
    public void FiringHitsTheOtherPlayer()
    {
        using var game = new Game();
        Buy(game, "BaseGunBlue").Do("tap Store");
        game.Printed();
        game.Do("down FireR", "up FireR");
        Assert.Contains("Sound: baseGunBlue at", game.Printed());
        Assert.Equal(80, game.Other.GetComponent<TanksMP.Player>().health);
        Assert.Contains("CurrentBullet: 29\nCarryBullet: 60", game.Screen);
        Assert.NotNull(Scene.Find("baseGunBlue_Effect(Clone)"));
        Assert.Contains("Fire", game.Find<Animator>("CrossHair").triggers);

        // Aimed at nothing: the shot goes along the aim, not toward the world origin, where Other now stands.
        var muzzle = HandR.Find("BaseGunBlue(Clone)").Find("Muzzle").position;
        game.Other.transform.position = muzzle - muzzle.normalized * 10;
        game.Do("wait 0.2", "down FireR", "wait 0.3", "up FireR");
        Assert.DoesNotContain("Sound: baseGunBlue", game.Printed());
        Assert.Contains("CurrentBullet: 29\n", game.Screen);

        InventoryBase.instance.SetGold(1000);
        Buy(game, "axe").Do("tap Store", "tap Base/1");
        // The axe's blow lands between 0.2 and 0.3 s after the swing and takes 30 health (80 to
        // 50). With the other player at z 13 instead of 17, the next swing misses.
        game.Other.transform.position = new Vector3(-59, 1, 17);
        game.Do("down FireR", "up FireR", "wait 0.2");
        Assert.Equal(80, game.Other.GetComponent<TanksMP.Player>().health);
        game.Do("wait 0.1");
        Assert.Equal(50, game.Other.GetComponent<TanksMP.Player>().health);
        game.Other.transform.position = new Vector3(-59, 1, 13);
        game.Do("wait 0.5", "down FireR", "up FireR", "wait 0.5");
        Assert.Equal(50, game.Other.GetComponent<TanksMP.Player>().health);
    }

    [Fact]
    public void AnAttackAnimationsEndShowsOnlyTheHeldWeapons()
    {
        using var game = new Game();
        Buy(game, "BaseGunBlue", "axe").Do("tap Store");
        var axe = HandR.Find("axe(Clone)").gameObject;
        axe.SetActive(true);
        // Two shots, 0.22 s apart: the first animation's end leaves the axe shown, the last one's hides it.
        game.Do("down FireR", "wait 0.24", "up FireR", "wait 0.3");
        Assert.True(axe.activeSelf);
        // 0.74 s after the press, the last animation has ended: the axe, which is not held, is
        // hidden, and the held gun stays shown.
        game.Do("wait 0.2");
        Assert.False(axe.activeSelf);
        Assert.True(HandR.Find("BaseGunBlue(Clone)").gameObject.activeSelf);
    }

    [Fact]
    public void InventorySwapKeepsEveryIndexOnItsSlot()
    {
        using var game = new Game();
        // The gun, axe and sword start in slots 0 to 2. Swapping 1 and 2 gives gun, sword, axe;
        // swapping 2 and 0 gives axe, sword, gun, with the held gun now at 2; moving 1 to the
        // empty slot 3 leaves slot 1 empty.
        Buy(game, "BaseGunBlue", "axe", "sword").Do("drag Base/1 Base/2", "drag Base/2 Base/0", "drag Base/1 Base/3");
        Assert.Contains("Base: 0=axe 1=- 2=BaseGunBlue* 3=sword", game.Screen);
        var items = InventoryBase.instance.items;
        Assert.Equal(new[] { 0, 2, 3 }, new[] { items[0].inventoryIdx, items[2].inventoryIdx, items[3].inventoryIdx });
        Assert.Null(items[1]);
        Assert.Equal(2, WeaponManager.instance.currentWeaponR.inventoryIdx);
        // With the held weapon sold, the hand is empty: the swap still moves the item.
        game.Do("drag Base/2 out", "drag Base/3 Base/1");
        Assert.Contains("Base: 0=axe 1=sword 2=- 3=-", game.Screen);
        Assert.Equal(1, items[1].inventoryIdx);
        Assert.Null(items[3]);
    }

    [Fact]
    public void TheDuplicateScanStopsAtTheFirstEmptySlot()
    {
        using var game = new Game();
        // After the drag, slot 0 is empty and the owned gun sits in slot 2. Because the duplicate
        // scan ends at slot 0, the same gun is bought again for 100 (301 down to 201) instead of
        // being refused.
        Buy(game, "BaseGunBlue", "axe").Do("drag Base/0 Base/2");
        Buy(game, "BaseGunBlue");
        Assert.Equal(301 - 100, InventoryBase.instance.GetGold());
        Assert.Contains("Base: 0=BaseGunBlue 1=axe 2=BaseGunBlue* 3=-", game.Screen);
    }

    [Fact]
    public void ASlotClearsWhenItsCountReachesZero()
    {
        using var game = new Game();
        var slot = game.Find<Slot>("Base/3");
        slot.AddItem(game.Find<Item>("axe"), 2);
        // 2 minus 1 leaves 1 and keeps the item. Taking 2 more would give -1, yet the slot reports
        // 0, drops the item and makes its image fully transparent.
        slot.SetSlotCount(-1);
        Assert.Equal(1, slot.itemCnt);
        Assert.NotNull(slot.item);
        slot.SetSlotCount(-2);
        Assert.Equal(0, slot.itemCnt);
        Assert.Null(slot.item);
        Assert.Equal(0f, slot.itemImage.color.a);
    }

    [Fact]
    public void OnlyADragEndingOutsideTheInventoryRectSells()
    {
        using var game = new Game();
        Buy(game, "BaseGunBlue");
        var slot = game.Find<Slot>("Base/0");
        // The base inventory's rect spans x 460..860, y 90..190 on the 1920x1080 screen.
        foreach (var p in new[] { new Vector2(460, 90), new Vector2(860, 190) })
            slot.OnEndDrag(new PointerEventData(null) { position = p });
        Assert.NotNull(slot.item);
        slot.OnEndDrag(new PointerEventData(null) { position = new Vector2(660, 191) });
        Assert.Null(slot.item);
    }
}

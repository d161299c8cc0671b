/*
 * Drives the game with scripted taps, drags and waits, and checks the ammo counter, reloading,
 * bullet charging and gold as the screen text, printed sounds and components show them. Armed buys
 * a weapon and closes the store again. Gun reads the right-hand weapon through a cast that throws
 * unless that weapon is a BaseDistanceWeapon, and Host.Set puts chosen counts into it by member
 * name before a case runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AmmoTests
{
    /// <summary>
    /// Starting from 501 gold, buying either the blue gun or the axe leaves 401, and every ammo
    /// test starts from that figure.
    /// </summary>
    static Game Armed(string weapon = "BaseGunBlue") => BaseWeaponTests.Buy(new Game(), weapon).Do("tap Store");

    static BaseDistanceWeapon Gun => (BaseDistanceWeapon)WeaponManager.instance.currentWeaponR;

    [Fact]
    public void ReloadingRefillsOrSaysWhy()
    {
        using var game = Armed();
        // A full magazine, 30 of 30, refuses to reload and shows the reason.
        game.Do("tap Reload");
        Assert.Contains("OverlapEquipText: Bullet is Full!", game.Screen);

        // One shot leaves 29. Halfway through, the slider reads about 0.5 and the counts have not
        // moved, so the refill comes only at the end of the reload (1.1 s in all here), moving one
        // bullet from the 60 in reserve into the magazine.
        game.Do("down FireR", "up FireR", "tap Reload", "wait 0.5");
        Assert.Contains("Sound: Reload", game.Printed());
        var slider = Scene.Find("ReloadSlider");
        Assert.True(slider.activeSelf);
        Assert.InRange(slider.GetComponent<Slider>().value, 0.45f, 0.55f);
        Assert.Contains("CurrentBullet: 29\nCarryBullet: 60", game.Screen);
        game.Do("wait 0.6");
        Assert.Contains("CurrentBullet: 30\nCarryBullet: 59", game.Screen);
        Assert.False(slider.activeSelf);

        // With the reserve at 0, the reload is refused with a hint and the charge arrow, and after
        // the reload time the counts are still 29 and 0.
        Host.Set(Gun, "carryBulletCount", 0);
        game.Do("wait 0.5", "down FireR", "up FireR", "tap Reload");
        Assert.Contains("OverlapEquipText: Bullet Empty! Please Charge!", game.Screen);
        Assert.True(Scene.Find("ChargeArrow").activeSelf);
        game.Do("wait 1.1");
        Assert.Contains("CurrentBullet: 29\nCarryBullet: 0", game.Screen);
    }

    [Fact]
    public void ChargingBuysSixtyBulletsForHalfThePrice()
    {
        using var game = Armed("axe");
        // Charging with a melee weapon in hand takes no gold.
        game.Do("tap Charge");
        Assert.Contains("OverlapEquipText: There is No Gun!", game.Screen);
        Assert.Equal(401, InventoryBase.instance.GetGold());

        game.Do("wait 1.5");
        // The second gun goes to slot 1, and tapping that slot equips it. The 401 gold plus one
        // second's gold is 402; less 100 for the gun and 50 for the charge, that gives 252, and
        // the reserve goes from 60 to 120.
        BaseWeaponTests.Buy(game, "BaseGunBlue").Do("tap Store", "tap Base/1", "tap Charge");
        Assert.Equal(252, InventoryBase.instance.GetGold());
        Assert.Contains("CarryBullet: 120", game.Screen);
        Assert.Contains("OverlapEquipText: Bullet Charge Price - <color=yellow>50Gold</color>", game.Screen);

        // At 10 gold, two seconds add 2. A charge that 12 gold can't cover leaves both the gold
        // and the 120 reserve unchanged.
        InventoryBase.instance.SetGold(10);
        game.Do("wait 2", "tap Charge");
        Assert.Contains("OverlapEquipText: No Money! Need <color=yellow>50Gold</color>", game.Screen);
        Assert.Equal(12, InventoryBase.instance.GetGold());
        Assert.Contains("CarryBullet: 120", game.Screen);
    }

    [Fact]
    public void TheCounterShowsAGunsCountsOnly()
    {
        using var game = new Game();
        // Without a gun in hand, the counter lines are absent rather than showing zero.
        Assert.DoesNotContain("Bullet:", game.Screen);
        BaseWeaponTests.Buy(game, "BaseGunBlue", "axe").Do("tap Store");
        Assert.Contains("CurrentBullet: 30\nCarryBullet: 60", game.Screen);
        game.Do("tap Base/1");
        Assert.DoesNotContain("Bullet:", game.Screen);
        game.Do("tap Base/0");
        Assert.Contains("CurrentBullet: 30\nCarryBullet: 60", game.Screen);
    }

    [Fact]
    public void GoldGrowsEverySecondAndAKillPays()
    {
        using var game = Armed();
        Assert.Contains("Gold: 401\n", game.Screen);
        game.Do("wait 1");
        Assert.Contains("Gold: 402\n", game.Screen);
        game.Printed();
        // Holding fire for 0.9 s marks the other player dead on the screen's second-to-last line,
        // plays the kill sound and takes gold from 402 to 503.
        game.Do("down FireR", "wait 0.9", "up FireR");
        Assert.Contains("dead", game.Screen.Split('\n')[^2]);
        Assert.Contains("Sound: Kill", game.Printed());
        Assert.Contains("Gold: 503\n", game.Screen);
    }

    [Fact]
    public void ReloadMovesOnlyWhatTheReserveAndMagazineAllow()
    {
        using var game = Armed();
        // The magazine takes the smaller of the room left in it (30 minus current) and the
        // reserve. 25 with 10 in reserve gives 30 and 5; 12 with 10 gives 22 and 0; 12 with 50
        // takes 18, giving 30 and 32.
        foreach (var (current, carry, expected) in new[] { (25, 10, (30, 5)), (12, 10, (22, 0)), (12, 50, (30, 32)) })
        {
            Host.Set(Gun, "currentBulletCount", current);
            Host.Set(Gun, "carryBulletCount", carry);
            game.Do("tap Reload", "wait 1.1");
            Assert.Equal(expected, (Gun.GetCurrentBulletCount(), Gun.GetCarryBulletCount()));
        }
    }

    [Fact]
    public void OnlyAnIncreaseOfOneIsSilent()
    {
        using var game = new Game();
        var animator = game.Find<Animator>("Gold");
        game.Printed();
        // From the starting 501, an increase of exactly 1 plays no sound and no animation, while
        // an increase of 2 plays the kill sound, runs the Gold animation and shows the new total.
        InventoryBase.instance.GoldIncrease(1);
        Assert.Equal(502, InventoryBase.instance.GetGold());
        Assert.Equal("", game.Printed());
        Assert.Empty(animator.played);
        InventoryBase.instance.GoldIncrease(2);
        Assert.Equal(504, InventoryBase.instance.GetGold());
        Assert.Contains("Sound: Kill", game.Printed());
        Assert.Equal(new[] { "Animation" }, animator.played);
        Assert.Equal("504", animator.GetComponent<Text>().text);
    }
}

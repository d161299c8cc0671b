/*
 * Tests unique weapons end to end: the timed spawn, the pickup prompt, refusal of a same-named
 * second pickup, the three-slot inventory's taps, drags and swaps, drops, firing and refusal when
 * full. Spawn sends the spawn RPC directly, and Armed walks Me onto the spawn point and picks up
 * each named weapon in turn. The Screen line "Unique: 0=… 1=… 2=…" lists the slots, with * marking
 * the held one, and "left …" names what Me holds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UniqueWeaponTests
{
    // The game's own spawn path, without the 80 s wait.
    static void Spawn(string name) =>
        Scene.Find("SpawnUnique").GetComponent<PhotonView>().RPC("RpcSpawnObject", PhotonTargets.All, name);

    /// <summary>Me walked onto the spawn point (z 19.1) and picked up each weapon in turn.</summary>
    static Game Armed(params string[] names)
    {
        // One second of W takes Me from z 15, where DamageTests shows it, to z 19.1 by the spawn
        // at z 21, which is within pickup range.
        var game = new Game().Do("hold W", "wait 1", "release W");
        foreach (var name in names)
        {
            Spawn(name);
            // Each pickup fills the next free slot and becomes the held weapon, so after Staff
            // then Dagger the Screen shows 1=Dagger(Clone)*.
            game.Do("wait 0.04", "tap EquipTouch", "wait 0.04");
        }
        // Empties the recorded output so each test's Printed() calls see only its own sounds.
        game.Printed();
        return game;
    }

    /// <summary>
    /// A dropped item must be active, unparented and no longer marked equipped.
    /// </summary>
    static void LiesInWorld(string name)
    {
        var item = Scene.Find(name);
        Assert.True(item.activeSelf);
        Assert.Null(item.transform.parent);
        Assert.False(item.GetComponent<Item>().isEquiped);
    }

    [Fact]
    public void SpawnsAfter80Seconds()
    {
        using var game = new Game();
        // The Dagger appears between 79.9 s and 80.1 s; its text is still shown at 82.9 s and gone
        // by 83.1 s, when the image alpha is back to 0.
        game.Do("wait 79.9");
        Assert.DoesNotContain("SpawnText", game.Screen);
        game.Do("wait 0.2");
        Assert.Contains("SpawnText: Dagger is Spawned.\n", game.Screen);
        Assert.Equal("(-60.0, 1.0, 21.0)", Scene.Find("Dagger(Clone)").transform.position.ToString());
        Assert.Equal(1f, game.Find<Image>("SpawnImage").color.a);
        game.Do("wait 2.8");
        Assert.Contains("SpawnText: Dagger is Spawned.\n", game.Screen);
        game.Do("wait 0.2");
        Assert.DoesNotContain("SpawnText", game.Screen);
        Assert.Equal(0f, game.Find<Image>("SpawnImage").color.a);
    }

    [Fact]
    public void PicksUpWithPromptAndRefusesSecondOfSameName()
    {
        using var game = new Game();
        Spawn("Staff");
        game.Do("hold W", "wait 1", "release W");
        Assert.Contains("actionText: Staff | Type : Unique |   | <color=red> (Touch)</color>\n", game.Screen);
        Assert.True(Scene.Find("EquipTouch").activeSelf);
        // Backing off for one second leaves pickup range, which removes both the prompt and the
        // EquipTouch button.
        game.Do("hold S", "wait 1", "release S");
        Assert.DoesNotContain("actionText", game.Screen);
        Assert.False(Scene.Find("EquipTouch").activeSelf);

        game.Do("hold W", "wait 1", "release W");
        game.Printed();
        game.Do("tap EquipTouch", "wait 0.04");
        Assert.Contains("Sound: UniqueWeaponEquip\n", game.Printed());
        Assert.Contains("Unique: 0=Staff(Clone)* 1=- 2=-\n", game.Screen);
        Assert.Contains("left Staff(Clone)\nOther", game.Screen);
        Assert.True(Scene.Find("FireL").activeSelf);

        Spawn("Staff");
        // A second weapon with the same name is refused with the overlap sound and text, and the
        // inventory stays unchanged. The text is gone one second later.
        game.Do("wait 0.04", "tap EquipTouch");
        Assert.Contains("Sound: OverlapEquip\n", game.Printed());
        Assert.Contains("OverlapEquipText: Overlap Equip!\n", game.Screen);
        Assert.Contains("Unique: 0=Staff(Clone)* 1=- 2=-\n", game.Screen);
        game.Do("wait 1");
        Assert.DoesNotContain("Overlap", game.Screen);
    }

    [Fact]
    public void SlotTapSwitchesAndDragSwaps()
    {
        using var game = Armed("Staff", "Dagger");
        Assert.Contains("Unique: 0=Staff(Clone) 1=Dagger(Clone)* 2=-\n", game.Screen);
        // Tapping a slot holds its weapon and deactivates the one held before.
        game.Do("tap Unique/0");
        Assert.Contains("Unique: 0=Staff(Clone)* 1=Dagger(Clone) 2=-\n", game.Screen);
        Assert.Contains("left Staff(Clone)\nOther", game.Screen);
        Assert.False(Scene.Find("Dagger(Clone)").activeSelf);
        // A drag swaps the two slots, and the held marker follows Staff into slot 1.
        game.Do("drag Unique/0 Unique/1");
        Assert.Contains("Unique: 0=Dagger(Clone) 1=Staff(Clone)* 2=-\n", game.Screen);
        Assert.Contains("left Staff(Clone)\nOther", game.Screen);
    }

    [Fact]
    public void DropsByKeyDragAndDeath()
    {
        using var game = Armed("Staff", "Dagger", "Cannon");
        // E drops the held Cannon from slot 2 and leaves the left hand empty.
        game.Do("press E");
        Assert.Contains("Unique: 0=Staff(Clone) 1=Dagger(Clone) 2=-\n", game.Screen);
        Assert.Contains("left -\nOther", game.Screen);
        LiesInWorld("Cannon(Clone)");
        game.Do("wait 0.04", "tap EquipTouch", "wait 0.04");   // it can be picked up again
        Assert.Contains("left Cannon(Clone)\nOther", game.Screen);
        game.Do("press E");

        // Dragging an unheld slot out drops that weapon while the held Dagger stays.
        game.Do("drag Unique/0 out");
        Assert.Contains("Unique: 0=- 1=Dagger(Clone) 2=-\n", game.Screen);
        LiesInWorld("Staff(Clone)");

        // Death empties every slot, drops the held Dagger at the hand's position and hides the
        // FireL button.
        game.Do("tap Unique/1", "hurt 100");
        Assert.Contains("Unique: 0=- 1=- 2=-\n", game.Screen);
        Assert.Contains("Me (-60.0, 1.0, 19.1) facing 0, health 0, dead, right -, left -\n", game.Screen);
        LiesInWorld("Dagger(Clone)");
        Assert.False(Scene.Find("FireL").activeSelf);
        Assert.Equal("(-60.4, 2.2, 19.4)", Scene.Find("Dagger(Clone)").transform.position.ToString());
    }

    [Fact]
    public void FiresCloseAndDistanceWeapons()
    {
        using var game = Armed("SkeletonStaff", "Staff", "Dagger");
        // Another player's effect is only shown here: its damage is dealt on that player's client.
        game.Other.GetComponent<PhotonView>().RPC("RpcHitL", PhotonTargets.All, game.Other.transform.position, Vector3.up, "SkeletonStaff(Clone)");
        game.Do("wait 0.1");
        // Other's health is unchanged because the RPC only plays the effect here.
        Assert.Contains("Other (-59.0, 1.0, 27.0) facing 180, health 100,", game.Screen);
        game.Do("hold S", "wait 2", "release S", "down FireL", "wait 0.4", "up FireL");
        Assert.Contains("Sound: dagger at (-60.4, 2.2, 15.3) distance 50\n", game.Printed());
        Assert.Contains("Other (-59.0, 1.0, 27.0) facing 180, health 100,", game.Screen);   // 11 away: out of the radius
        // One second forward brings Other within the dagger's radius, and the hit takes 40, from
        // 100 to 60.
        game.Do("hold W", "wait 1", "release W", "down FireL", "wait 0.4", "up FireL");
        Assert.Contains("health 60,", game.Screen);

        // Aimed at nothing: the staff's ray goes along the aim, not toward the world origin, where Other now stands.
        game.Do("wait 1", "tap Unique/1");
        var staff = Scene.Find("Staff(Clone)").transform.position;
        var at = game.Other.transform.position;
        // Places Other 10 units from the staff along the line to the origin; health staying 60
        // shows that shot missed it.
        game.Other.transform.position = staff - staff.normalized * 10;
        game.Do("down FireL", "up FireL");
        Assert.Equal(60, game.Other.GetComponent<TanksMP.Player>().health);
        game.Other.transform.position = at;
        // Pressing fire deals 30 splash damage and spawns staff_Effect; releasing lets the
        // effect's trigger deal 40 more, taking 30 to -10 and killing Other.
        game.Do("wait 1", "down FireL");
        Assert.Contains("Sound: staff at", game.Printed());
        Assert.Contains("health 30,", game.Screen);                      // splash
        Assert.NotNull(Scene.Find("staff_Effect(Clone)"));
        game.Do("up FireL");
        Assert.Contains("health -10, dead", game.Screen);               // the effect's trigger
        Assert.Contains("Sound: Kill", game.Printed());
    }

    [Fact]
    public void InventorySwapKeepsIndices()
    {
        using var game = Armed("Staff", "Dagger");
        // The swaps trace held onto empty, other onto empty and other onto held, and each item's
        // inventoryIdx must follow its slot.
        game.Do("drag Unique/1 Unique/2");       // held onto empty
        Assert.Contains("Unique: 0=Staff(Clone) 1=- 2=Dagger(Clone)*\n", game.Screen);
        game.Do("drag Unique/0 Unique/1");       // other onto empty
        Assert.Contains("Unique: 0=- 1=Staff(Clone) 2=Dagger(Clone)*\n", game.Screen);
        game.Do("drag Unique/1 Unique/2");       // other onto held
        Assert.Contains("Unique: 0=- 1=Dagger(Clone)* 2=Staff(Clone)\n", game.Screen);
        var items = InventoryUnique.instance.items;
        Assert.Equal((1, 2), (items[1].inventoryIdx, items[2].inventoryIdx));
        game.Do("tap Unique/2");
        Assert.Contains("left Staff(Clone)\nOther", game.Screen);
        Assert.Contains("Unique: 0=- 1=Dagger(Clone) 2=Staff(Clone)*\n", game.Screen);
        // E drops the held Staff first, so the drag then moves Dagger to slot 0 without being
        // held.
        game.Do("press E", "drag Unique/1 Unique/0");    // with an empty hand only the swap runs
        Assert.Contains("Unique: 0=Dagger(Clone) 1=- 2=-\n", game.Screen);
        Assert.Equal(0, items[0].inventoryIdx);
    }

    [Fact]
    public void FullInventoryRefusesPickup()
    {
        using var game = Armed("Staff", "Dagger", "Cannon");
        Spawn("DoubleAxe");
        // A fourth pickup with all three slots full plays no sound and leaves DoubleAxe lying in
        // the world.
        game.Do("wait 0.04", "tap EquipTouch", "wait 0.04");
        Assert.DoesNotContain("Sound", game.Printed());
        Assert.Contains("Unique: 0=Staff(Clone) 1=Dagger(Clone) 2=Cannon(Clone)*\n", game.Screen);
        LiesInWorld("DoubleAxe(Clone)");
        // The refused touch is used up: freeing a slot picks nothing up by itself.
        game.Do("drag Unique/0 out", "wait 0.1");
        Assert.Contains("Unique: 0=- 1=Dagger(Clone) 2=Cannon(Clone)*\n", game.Screen);
    }
}

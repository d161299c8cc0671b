/*
 * Checks, through the Game harness, that tapping Store toggles the store panel with its sounds,
 * price list and the crosshair animator's isDisappear flag, and that tapping an entry fills the
 * description picture and text. Each test starts a fresh Game and reads state from the Screen text
 * and scene components.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    [Fact]
    public void StoreOpensAndClosesWithPanelCrosshairAndSounds()
    {
        using var game = new Game();
        var crossHair = game.Find<Animator>("CrossHair");
        // Clears what was recorded while the scene started, so the next assertion sees only the
        // tap's sound.
        game.Printed();
        game.Do("tap Store");
        Assert.Equal("Sound: StoreActive\n", game.Printed());
        Assert.Contains("store open, description closed", game.Screen);
        Assert.Contains("BaseGunMilitaryPrice: 300", game.Screen);
        Assert.Contains("macePrice: 200", game.Screen);
        Assert.True(crossHair.GetBool("isDisappear"));
        Assert.True(Store.instance.IsStoreActivate);

        // Tapping an entry while the store is open plays StoreClick before the second Store tap
        // closes the panel.
        game.Do("tap axe", "tap Store");
        Assert.Equal("Sound: StoreClick\nSound: StoreDeActive\n", game.Printed());
        Assert.Contains("store closed, description closed", game.Screen);
        Assert.DoesNotContain("Price", game.Screen);
        Assert.False(crossHair.GetBool("isDisappear"));
        Assert.False(Store.instance.IsStoreActivate);

        game.Do("tap Store");
        Assert.Contains("store open, description closed", game.Screen);
    }

    [Fact]
    public void EntryDescriptionShowsItsImageAndText()
    {
        using var game = new Game();
        var picture = game.Find<Image>("DescriptionPicture");
        game.Do("tap Store", "tap sword");
        Assert.Contains("DescriptionText: sword: 150 gold", game.Screen);
        Assert.Contains("store open, description open", game.Screen);
        Assert.Equal("sword", picture.sprite.name);
        game.Do("tap BaseGunYellow");
        Assert.Contains("DescriptionText: BaseGunYellow: 250 gold", game.Screen);
        // Assert.Same shows that the picture takes the entry's own sprite object, not just one
        // with a matching name.
        Assert.Same(game.Find<Image>("BaseGunYellow").sprite, picture.sprite);
    }
}

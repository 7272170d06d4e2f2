/*
 * Checks the character store row. The row moves with the horizontal axis or a touch drag, snaps to
 * a character, enlarges it and plays a sound. The purchase flow is driven by the stored pearl
 * count. The row's local z is 3 units per selected index, so index 1 sits at 3 and the last at 3
 * times its index. The last test drives the same purchases through 3D buttons tapped with TapOn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : SceneTest
{
    Transform Row => scene.Store.transform;

    [Fact]
    public void TheRowMovesSnapsAndShowsThePriceOfACharacterNotOwned()
    {
        Vector3 defaultScale = scene.Store.characters[0].localScale;
        // Holding the axis for five frames, then releasing it and waiting 3 s, settles on
        // character 1. Its scale grows past 1.9 while the first character stays under 1.1.
        Host.Axis("Horizontal", 1);
        Host.Frames(5);
        Host.Axis("Horizontal", 0);
        Host.Seconds(3);
        Assert.Equal(1, scene.Store.characterSelected);
        Assert.Equal(3, Row.localPosition.z, 1);
        Assert.True(scene.Store.GetComponent<AudioSource>().isPlaying);
        Assert.True(scene.Store.characters[1].localScale.x > 1.9f);
        Assert.True(scene.Store.characters[0].localScale.x < 1.1f);

        Assert.False(scene.PlayButton.activeSelf);
        Assert.True(scene.PurchaseButton.activeSelf);
        // Character 1 is unowned and priced 25, so the purchase button shows but cannot be pressed
        // with the pearls at hand.
        Assert.Equal("25", scene.PurchaseButton.transform.GetChild(0).GetComponent<Text>().text);
        Assert.False(scene.PurchaseButton.GetComponent<Button>().interactable);

        PlayerPrefs.SetInt("Pearls", 30);
        // justUpdated is set after Pearls changes to 30, and the button is interactable after the
        // next frame. Buying leaves 30 - 25 = 5 pearls and swaps to the play button.
        scene.Home.justUpdated = true;
        Host.Frame();
        Assert.True(scene.PurchaseButton.GetComponent<Button>().interactable);
        scene.Home.OnPurchaseCharacterButtonClick();
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Squid Purchased"));
        Assert.Equal(5, PlayerPrefs.GetInt("Pearls"));
        Assert.Equal("5", scene.PearlsLabel.text);
        Assert.True(scene.PlayButton.activeSelf);
        Assert.False(scene.PurchaseButton.activeSelf);
    }

    [Fact]
    public void ADragMovesTheRowAndTheSelectionStaysInIt()
    {
        Host.Touch(Center);
        Host.Frame();
        // A 1200-pixel drag left moves the row to z 6, two characters along.
        Host.Touch(Center - new Vector2(1200, 0), TouchPhase.Moved);
        Host.Frame();
        Assert.Equal(6, Row.localPosition.z, 1);
        // Two further 5000-pixel moves overshoot the end. The selection still stops at the last
        // character, and the row settles at its slot after 3 s.
        for (int i = 0; i < 2; i++)
        {
            Host.Touch(Center - new Vector2(5000, 0), TouchPhase.Moved);
            Host.Frame();
        }
        Assert.Equal(scene.Store.characters.Length - 1, scene.Store.characterSelected);
        Host.Seconds(3);
        Assert.Equal(3 * (scene.Store.characters.Length - 1), Row.localPosition.z, 1);
    }

    [Fact]
    public void ACharacterTooDearIsNotBought()
    {
        PlayerPrefs.SetInt("Pearls", 24);
        // Setting z to 3 selects character 1, whose price of 25 is above the 24 pearls, so pearls
        // and purchase flags stay unchanged.
        Row.localPosition = new Vector3(0, 0, 3);
        Host.Frames(2);
        scene.Home.OnPurchaseCharacterButtonClick();
        Host.Frame();
        Assert.False(PlayerPrefs.HasKey("Squid Purchased"));
        Assert.Equal(24, PlayerPrefs.GetInt("Pearls"));
        Assert.True(scene.PurchaseButton.activeSelf);
    }

    [Fact]
    public void The3DButtonsShowByTheSelectionAndActOnATap()
    {
        GameObject start = Button3D(typeof(StartGameButton), new Vector3(0, 1, 0));
        start.tag = "StartGameButton";
        start.GetComponent<StartGameButton>().storeTransform = scene.Store.transform;
        GameObject buy = Button3D(typeof(PurchaseCharacterButton), new Vector3(0, -1, 0));
        buy.GetComponent<PurchaseCharacterButton>().storeTransform = scene.Store.transform;
        GameObject reset = Button3D(typeof(ResetButton), new Vector3(0.7f, 0, 0));
        GameObject pearls = Button3D(typeof(PurchaseXPearlsButton), new Vector3(-0.7f, 0, 0));
        pearls.GetComponent<PurchaseXPearlsButton>().pearlsToPurchase = 50;
        Row.localPosition = new Vector3(0, 0, 3);
        Host.Frames(2);
        // With an unowned character selected, the start button's collider is off and the buy
        // button's is on.
        Assert.False(start.GetComponent<BoxCollider>().enabled);
        Assert.True(buy.GetComponent<BoxCollider>().enabled);

        // The pearl button adds 50 and buying takes 25 back. One frame later the two colliders
        // have swapped.
        TapOn(pearls);
        Assert.Equal(50, PlayerPrefs.GetInt("Pearls"));
        TapOn(buy);
        Assert.Equal(1, PlayerPrefs.GetInt("Squid Purchased"));
        Assert.Equal(25, PlayerPrefs.GetInt("Pearls"));
        Host.Frame();
        Assert.True(start.GetComponent<BoxCollider>().enabled);
        Assert.False(buy.GetComponent<BoxCollider>().enabled);

        TapOn(start);
        Assert.Equal(1, PlayerPrefs.GetInt("Character"));
        Assert.True(scene.PlayerController.enabled);

        // Reset clears the Squid flag and its PurchaseController's purchased, but keeps the
        // default fish purchased.
        TapOn(reset);
        Assert.False(PlayerPrefs.HasKey("Squid Purchased"));
        Assert.Equal(1, PlayerPrefs.GetInt("Default Fish Purchased"));
        Assert.False(scene.Store.characters[1].GetComponent<PurchaseController>().purchased);
    }
}

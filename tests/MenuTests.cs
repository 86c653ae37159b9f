/*
 * Each test loads the Menu scene, runs one frame, and then drives the UI by button name. The tests
 * check which canvas groups are interactable, the money label, the part lists in the shop and
 * garage, and buying and equipping parts. They also check that purchases survive
 * DataHandler.loadData and that Start opens the level. The shared DataHandler singleton holds the
 * balance, which the asserts expect to start at 100000 in every test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Reads the live balance from the shared DataHandler data, so it reflects a purchase as soon
    /// as Buy is clicked.
    /// </summary>
    static int Money { get { return DataHandler.instance.data.money; } }

    /// <summary>
    /// Returns the text of the first Text under each child of the named panel, in child order, so
    /// an empty list gives an empty array.
    /// </summary>
    static string[] Labels(string list)
    {
        Transform panel = Named(list).transform;
        return Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i).GetComponentInChildren<Text>().text).ToArray();
    }

    [Fact]
    public void MenusSwitchWithMusicAndShowMoneyInShopAndGarage()
    {
        Load("Menu");
        Engine.Frame();
        Assert.Contains("Menu Music", AudioSource.Played);
        Text money = Find<Text>("Money");
        Assert.False(money.enabled);

        Click("Shop");
        Assert.True(Find<CanvasGroup>("Shop").interactable);
        Assert.False(Find<CanvasGroup>("Main Menu").interactable);
        Assert.True(money.enabled);
        Assert.Equal("Money: 100000", money.text);
        Click("BODY");
        Assert.True(Find<CanvasGroup>("Shop BODY").interactable);
        Assert.False(Find<CanvasGroup>("Shop HEAD").interactable);

        Click("Back");
        Assert.False(money.enabled);
        Click("Garage");
        Assert.True(money.enabled && Find<CanvasGroup>("Garage").interactable);
    }

    [Fact]
    public void ShopAndGarageListTheirPartsAndShowTheClickedOne()
    {
        Load("Menu");
        Engine.Frame();
        // The shop lists every body after the first entry of bodyList, and the garage lists only
        // the starter "SA1000 Body".
        Assert.Equal(PieceDictionary.instance.bodyList.Skip(1).Select(p => p.pieceName), Labels("Shop BODY"));
        Assert.Equal(new[] { "SA1000 Body" }, Labels("Garage BODY"));
        Assert.Empty(Labels("Garage BACK_WEAPON"));

        Click("Shop");
        Click("BODY");
        Click("FA1000 Body");
        // The test relies on index 4 of bodyList being the FA1000 Body whose ToString the details
        // panel shows.
        Assert.Equal(PieceDictionary.instance.bodyList[4].ToString(), Find<Text>("Details").text);
        Assert.Equal("Body(Clone)", PreviewItem.prevPart.name);
        Assert.False(Find<Image>("Preview Placeholder").enabled);

        Click("HEAD");
        Click("FA1000 Helmet");
        // A helmet click turns the placeholder back on, so this part shows no preview model.
        Assert.True(Find<Image>("Preview Placeholder").enabled);

        Click("Back");
        Click("Garage");
        Click("BODY");
        Click("SA1000 Body");
        Assert.Equal(PieceDictionary.instance.bodyList[0].ToString(), Find<Text>("Details").text);
        Assert.Equal("Body(Clone)", PreviewItem.prevPart.name);
    }

    [Fact]
    public void EquipPutsABoughtPartOnTheMechTheLevelGetsFree()
    {
        Load("Menu");
        Engine.Frame();
        Click("Shop");
        Click("OFFHAND_WEPAON");
        Click("Blaster");
        Click("Buy");
        Click("Back");
        Click("Garage");
        Click("OFFHAND_WEPAON");
        Click("Blaster");
        Click("Equip");
        // Only Buy charges the 11500 price of the Blaster, and Equip costs nothing.
        Assert.Equal(100000 - 11500, Money);
        Assert.Equal(string.Empty, Find<Text>("Details").text);
        Assert.Equal(new[] { "Blaster" }, Labels("Garage OFFHAND_WEPAON"));
        Assert.Equal("Blaster", DataHandler.instance.data.mech.offhandWeapon.pieceName);
        // Equipping the offhand leaves the main weapon as the starter Hand Gun.
        Assert.Equal("Hand Gun", DataHandler.instance.data.mech.mainWeapon.pieceName);
        // Reloading still gives the Blaster, so the equip was saved as well as applied in memory.
        DataHandler.instance.loadData();
        Assert.Equal("Blaster", DataHandler.instance.data.mech.offhandWeapon.pieceName);

        Click("Back");
        Click("Start");
        Engine.Frame();
        Frames(1, "2");
        // In the started level, the offhand slot is current and its UI label is shown in bold.
        Assert.Equal(MechConstruct.weaponSlot.OFFHAND, Find<MechProperties>("Player").definition.currentWeapon);
        Assert.Equal(FontStyle.Bold, Find<Text>("Offhand Weapon").fontStyle);
    }

    [Fact]
    public void BuyingMovesThePartToTheGarageAndASecondRunFindsIt()
    {
        Load("Menu");
        Engine.Frame();
        Click("Shop");
        Click("BODY");
        Click("FA1000 Body");
        Click("Buy");

        PieceBody body = PieceDictionary.instance.bodyList[4];
        // The FA1000 Body costs 5000, so 100000 drops to 95000 and the label shows the same value.
        Assert.Equal(95000, Money);
        Assert.Equal("Money: 95000", Find<Text>("Money").text);
        Assert.DoesNotContain("FA1000 Body", Labels("Shop BODY"));
        Assert.Contains("FA1000 Body", Labels("Garage BODY"));

        // The moved button has no preview: its click shows the details alone.
        Click("Back");
        Click("Garage");
        Click("BODY");
        Click("FA1000 Body");
        Assert.Equal(body.ToString(), Find<Text>("Details").text);

        // Clearing data first means the asserts below can only pass on what loadData restores.
        DataHandler.instance.data = null;
        DataHandler.instance.loadData();
        Assert.Equal(95000, Money);
        Assert.True(DataHandler.instance.data.ownsPiece(body.pieceID));
        Assert.Equal("SA1000 Helmet", DataHandler.instance.data.mech.head.pieceName);
        Assert.Equal("Hand Gun", DataHandler.instance.data.mech.mainWeapon.pieceName);
    }

    [Fact]
    public void BuyWithoutAPartOrEnoughMoneyChangesNothing()
    {
        Load("Menu");
        Engine.Frame();
        Click("Garage");
        Click("BODY");
        Click("SA1000 Body");
        Click("Back");
        Click("Shop");
        // With no shop part selected, Buy leaves the balance untouched.
        Click("Buy");
        Assert.Equal(100000, Money);

        Click("BODY");
        Click("FA1000 Body");
        // A balance one below the 5000 price is refused, and the part stays in the shop list.
        DataHandler.instance.data.money = 4999;
        Click("Buy");
        Assert.Equal(4999, Money);
        Assert.Contains("FA1000 Body", Labels("Shop BODY"));

        // A balance exactly equal to the price is enough and leaves 0.
        DataHandler.instance.data.money = 5000;
        Click("Buy");
        Assert.Equal(0, Money);
        Assert.True(DataHandler.instance.data.ownsPiece(PieceDictionary.instance.bodyList[4].pieceID));

        // Buying a part already owned charges nothing and adds no second garage button.
        DataHandler.instance.data.money = 5000;
        Click("Buy");
        Assert.Equal(5000, Money);
        Assert.Equal(new[] { "SA1000 Body", "FA1000 Body" }, Labels("Garage BODY"));
        // attemptPurchase also refuses an owned piece even when the balance covers it.
        Assert.False(DataHandler.instance.data.attemptPurchase(PieceDictionary.instance.bodyList[4].pieceID, 5000));
        Assert.Equal(5000, Money);
    }

    [Fact]
    public void StartLoadsTheLevelAndExitQuits()
    {
        Load("Menu");
        Engine.Frame();
        Click("Exit");
        Assert.True(Application.QuitRequested);
        Click("Start");
        // Start makes "Beta" the active scene, and that scene holds a PlayerPilot.
        Assert.Equal("Beta", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find<PlayerPilot>());
    }
}

/*
 * Checks the PieceDictionary catalogue, a MechConstruct built from starter parts, and Logger
 * output. The catalogue is the shared static instance. Unlike the menu tests, these build objects
 * directly and load no scene.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class PartsTests
{
    static PieceDictionary catalogue = PieceDictionary.instance;

    [Fact]
    public void CatalogueHandsOutTypedPiecesWithinABudget()
    {
        Assert.Equal(8, catalogue.headList.Count);
        // Head IDs run from 0 to 7 in list order.
        Assert.Equal(Enumerable.Range(0, 8), catalogue.headList.Select(p => p.pieceID));
        Assert.Contains(catalogue.getRandomPiece<PieceLegs>(), catalogue.legsList);
        // Asking for the base MechPiece type gives null.
        Assert.Null(catalogue.getRandomPiece<MechPiece>());

        int remaining;
        PieceArms arms = catalogue.buyAPiece<PieceArms>(1500, out remaining);
        Assert.Equal(1500, arms.price);
        Assert.Equal(0, remaining);
        // With a budget of 1499 no arms part is bought, and remaining keeps the full budget.
        Assert.Null(catalogue.buyAPiece<PieceArms>(1499, out remaining));
        Assert.Equal(1499, remaining);
    }

    [Fact]
    public void ConstructTotalsWeaponSlotsAndAmmo()
    {
        MechConstruct mech = new MechConstruct();
        mech.createStarterMech();
        mech.calculateValues();
        // The starter parts give a health total of 3900.
        Assert.Equal(400 + 1800 + 1000 + 700, mech.totalHealth);
        Assert.Equal(170f, mech.totalWeight);
        Assert.Equal(4000 + 1000 + 2000 + 1500 + 6500, mech.getTotalMonetaryValue());
        Assert.Equal(10000, mech.currentEnergy);

        // Switching to an empty offhand slot fails and keeps MAIN current.
        Assert.False(mech.changeWeapon(MechConstruct.weaponSlot.OFFHAND));
        Assert.Equal(MechConstruct.weaponSlot.MAIN, mech.currentWeapon);
        Assert.Same(mech.mainWeapon, mech.getNextWeapon());

        // Filling the back-left slot makes cycling go from main to back-left and then back to
        // main.
        mech.setMechPieces(mech.head, mech.body, mech.legs, mech.arms, catalogue.mainWeaponList[1], null, catalogue.backWeaponList[0], null);
        Assert.Same(mech.backLeftWeapon, mech.getNextWeapon());
        Assert.Same(mech.mainWeapon, mech.getNextWeapon());

        MechWeapon gun = mech.mainWeapon;
        Assert.Equal("Machine Gun: 15000/15000", gun.getUIText());
        // A last shot an hour ahead blocks firing, and resetting it to 0 lets the shot through.
        gun.lastShot = DateTime.Now.Ticks + TimeSpan.TicksPerHour;
        Assert.False(mech.shootCurrentWeapon());
        gun.lastShot = 0;
        Assert.True(mech.shootCurrentWeapon());
        gun.lastShot = 0;
        gun.ammo = 0;
        // With no ammo, shoot fails even though the wait is cleared.
        Assert.False(gun.shoot());
    }

    [Fact]
    public void LoggerGivesEachRegisteredMacroItsColourAndDropsTheRest()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Console output is captured so the Logger lines can be read back, and the finally block
        // restores it even if a call throws.
        Console.SetOut(output);
        try
        {
            Logger.SetDebug("Tests A");
            Logger.SetDebug("Tests A");
            Logger.SetDebug("Tests B");
            Logger.Log("one", "Tests A");
            Logger.Log("two", "Tests B", true);
            // "Tests C" was never registered, so only two lines are expected, and the repeated
            // "Tests A" registration adds none.
            Logger.Log("three", "Tests C");
        }
        finally
        {
            Console.SetOut(console);
        }
        string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2, lines.Length);
        // Takes the 7 characters from '#' as macro A's colour, which the error line for macro B
        // must not contain.
        string colourA = lines[0].Substring(lines[0].IndexOf('#'), 7);
        Assert.EndsWith("one</color>", lines[0].Trim());
        Assert.StartsWith("<b><color=", lines[1]);
        Assert.Contains("[ERROR] two", lines[1]);
        Assert.DoesNotContain(colourA, lines[1]);
    }
}

/*
 * Plays a new game with the girl into the Stable and checks the horse bar, the shop and the care
 * tools. Results are read from the box rows in profile.horsesProperties and from the profile
 * component in the scene. Rows are comma-separated; here column 2 is the name shown on the bar, 7
 * the ';'-separated items, 13 relax and 14 mood, the last two on a scale to 10000000. A tool is
 * picked with a mouse command on its mesh under In and applied over a bone named in a hover or
 * mouse command.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The Stable's horse bar, its shop and the care of the horse.
public class StableTests
{
    /// <summary>
    /// Looked up again on each use, so it finds the profile component of whichever scene is loaded
    /// at that moment.
    /// </summary>
    static profile Prof => (profile)GameObject.Find("profile").GetComponent(typeof(profile));
    static string[] Row(int box) => profile.horsesProperties[box].Split(',');
    static GuiRecord Bar(string name) => EngineHost.DisplayList.First(r => r.Caption == name);
    static int R(int column) => int.Parse(Row(1)[column]);
    const string In = "/Inside/InsideBuilding/";

    // Whether the horse plays the animation within two seconds of the command.
    static bool Plays(string anim, string command)
    {
        bool played = false;
        Play.Then(command);
        // One hundred waits of 0.02 s sample the animation across two seconds, since a short clip
        // checked once after the command could already have ended.
        for (int i = 0; i < 100; i++) { Play.Then("wait 0.02"); played |= Prof.g_horse.animation.IsPlaying(anim); }
        return played;
    }

    // Clicks a shop icon, glowing or not.
    static void Icon(string item) => Play.Then("click " + item + (Play.Shows(item + "_icon_on") ? "_icon_on" : "_icon_off"), "wait 0.1");

    // A new game, the Well upgraded for a second box if asked, then into the Stable from the Farm, where the colt grows up in 120 s.
    static void Stable(bool well = false, int wait = 0)
    {
        Play.Start("click english", "wait 1", "click New Game", "wait 25", "click buttonGirl", "wait 1", "click Empty", "wait 8", "click OK", "wait 1");
        // The upgrade opens a second box, which the bar and shop tests need empty.
        if (well) Then("hover well/Well/Building", "mouse well/Well/Building", "wait 1", "click buttonUpgrade", "wait 1", "click Yes", "wait 5");
        Then("hover stable/Stable/Building", "mouse stable/Stable/Building", "wait 1", "click buttonEnter", "wait 6");
        Play.Then("wait " + wait);
    }

    // Commands, then the tutorial's OK when they brought a page up.
    static void Then(params string[] commands)
    {
        foreach (string c in commands)
        {
            Play.Then(c);
            // Only waits give a page time to appear; any OK caption then on screen is clicked,
            // with half a second to close.
            if (c.StartsWith("wait") && Play.Shows("OK")) Play.Then("click OK", "wait 0.5");
        }
    }

    [Fact]
    public void TheHorseBarSwitchesBoxesAndShowsTheHorse()
    {
        Stable(well: true);
        string[] colt = Row(1);
        Assert.True(Play.Shows(colt[2]));
        // A bar is 176 px wide at 10000000, scaled linearly: 5000000 gives 88 px; compared to one
        // decimal place.
        Assert.Equal(176 * int.Parse(colt[14]) / 1e7f, Bar("MoodBar").Rect.width, 1);
        Assert.Equal(176 * int.Parse(colt[13]) / 1e7f, Bar("RelaxBar").Rect.width, 1);
        Play.Then("click " + colt[2], "wait 0.1");
        Assert.True(Play.Shows("Unicorn") && Play.Shows("Strength: 30/100\nSpeed: 40/100\nStamina: 30/100\n"));
        Then("click buttonNext", "wait 3");
        Assert.Equal(2, Prof.boxIdx);
        Assert.False(Play.Shows(colt[2]) || Play.Shows("MoodBar"));
        Then("click buttonNext", "wait 3");
        Assert.True(Prof.boxIdx == 1 && Play.Shows(colt[2]));
    }

    [Fact]
    public void TheShopSellsAColtIntoAFreeBoxAndItemsAndDrugsForTheHorse()
    {
        Stable(well: true);
        Then("click buttonNext", "wait 3", "click toggleShop", "wait 1");
        // The colt is placed by a mouse command on the Colt00 box; it lands in row 2, leaves 450
        // gold and is not kept in the item inventory.
        Play.Then("click Colt02_icon_off", "mouse " + In + "Horse/Colt00/Box", "wait 2");
        string[] colt = Row(2);
        Assert.Equal(("Colt", "Superhorse02", 450, 2), (colt[0], colt[1], profile.money, Prof.horseNumber));
        Assert.True(Play.Shows(colt[2]));
        Assert.DoesNotContain(Prof.s_itemInventory, r => r.Contains(",Colt02,"));
        Then("click buttonPrev", "wait 120", "click toggleShop", "wait 1");
        Play.Then("mouse " + In + "Sponge/Sponge00/Mesh", "click Sponge01_icon_off", "mouse " + In + "Sponge/Sponge00/Mesh", "wait 1");
        Play.Then("mouse " + In + "Drug/Drug00/Cupboard", "click Drug02_icon_off", "mouse " + In + "Feeder/Feeder00/Mesh", "wait 1");
        string[] horse = Row(1);
        // Two purchases, 50 and 60 gold, come off the 450 left after the colt.
        Assert.Equal(450 - 50 - 60, profile.money);
        Assert.Contains("Sponge01", horse[7].Split(';'));
        Assert.Contains("Drug02", horse[7].Split(';'));
        // The bought Sponge01 replaces Sponge00 in the horse's items and in the scene; Drug02
        // given at the feeder makes the horse eat.
        Assert.DoesNotContain("Sponge00", horse[7].Split(';'));
        Assert.True(GameObject.Find("/Inside/InsideBuilding/Sponge/Sponge01/Mesh") != null && Prof.g_horse.animation.IsPlaying("IdleEat1"));
        Assert.True(Play.Shows("Feeder01_icon_off") && Prof.o_currentIcon.typeName == "");
    }

    [Fact]
    public void CareOnTheRightSpotRelaxesTheHorseAndTheWrongSpotMakesItKick()
    {
        Stable(wait: 120);
        int relax = R(13), mood = R(14);
        Play.Then("mouse " + In + "Sponge/Sponge00/Mesh", "hover Head", "wait 1");
        Assert.True(R(13) > relax && R(14) > mood);
        relax = R(13);
        Assert.True(Plays("Kick1", "hover SpineRoot"));
        Assert.Equal(relax, R(13));
        // A second mouse on the sponge puts it down; the feeder then adds 1500000 to relax within
        // 3.1 s.
        Play.Then("leave SpineRoot", "mouse " + In + "Sponge/Sponge00/Mesh", "mouse " + In + "Feeder/Feeder00/Mesh", "wait 3.1");
        Assert.Equal(relax + 1500000, R(13));
        Play.Then("mouse " + In + "Blotter/Blotter00/Mesh", "wait 3.1");
        // The blotter adds 3000000, capped at 10000000: relax 8000000 would end at 10000000.
        Assert.Equal(Math.Min(10000000, relax + 3000000), R(13));
    }

    [Fact]
    public void TheShopWantsGoldAndTheRightFixtureAndKeepsSellingVitamins()
    {
        Stable();
        // The shop toggle is absent until the colt has grown, after 120 s.
        Assert.DoesNotContain(EngineHost.DisplayList, r => r.Style == "toggleShop");
        Play.Then("wait 120");
        Then("click toggleShop", "wait 1");
        int money = profile.money, relax = R(13), mood = R(14);
        Play.Then("mouse " + In + "Drug/Drug00/Cupboard");
        Icon("Drug01");
        Assert.Equal("Drug01", Prof.o_currentIcon.typeName);
        Icon("Drug01");
        Assert.Equal("", Prof.o_currentIcon.typeName);
        Icon("Drug01");
        Play.Then("mouse " + In + "Feeder/Feeder00/Mesh", "wait 1");
        // Drug01 offered at the feeder is refused: no gold is taken and nothing is left in hand.
        Assert.Equal((money, ""), (profile.money, Prof.o_currentIcon.typeName));
        Play.Then("mouse " + In + "Drug/Drug00/Cupboard");
        Icon("Drug01");
        Play.Then("mouse " + In + "Blotter/Blotter00/Mesh", "wait 1");
        // At the blotter it is given: 40 gold, relax +3000000 and mood +2000000, each capped at
        // 10000000.
        Assert.Equal((money - 40, Math.Min(10000000, relax + 3000000), Math.Min(10000000, mood + 2000000)), (profile.money, R(13), R(14)));
        Assert.DoesNotContain("Drug01", Row(1)[7]);
        Assert.Contains(Prof.s_itemInventory, r => r.Contains(",Drug01,"));
        // Thirty gold does not buy Drug02: a message shows and nothing is selected.
        profile.money = 30;
        Play.Then("mouse " + In + "Drug/Drug00/Cupboard");
        Icon("Drug02");
        Assert.True(Play.Shows("You do not have enough gold.") && Prof.o_currentIcon.typeName == "");
    }

    [Fact]
    public void CareRulesForTheColtTheToolInHandAndTheFeet()
    {
        Stable();
        int relax = R(13);
        // Before 120 s the horse is a colt: the feeder leaves relax unchanged, and sponging its
        // head makes it get up.
        Play.Then("mouse " + In + "Feeder/Feeder00/Mesh", "wait 3.1");
        Assert.Equal(relax, R(13));
        Play.Then("mouse " + In + "Sponge/Sponge00/Mesh");
        Assert.True(Plays("IdleGetUp1", "mouse Head"));
        Play.Then("wait 120", "mouse " + In + "Sponge/Sponge00/Mesh");
        Assert.False(Plays("Kick1", "mouse Head"));
        Assert.True(Plays("Kick1", "mouse SpineRoot"));
        Play.Then("mouse " + In + "Feeder/Feeder00/Mesh", "wait 3.1");
        Assert.Equal(relax, R(13));
        Play.Then("mouse " + In + "Sponge/Sponge00/Mesh");
        // A mouse on the held sponge again puts it down, emptying the hand.
        Assert.Equal("", Prof.o_currentItem.typeName);
        // The heel brush adds nothing on LFootBone2 and raises relax on RFootBone2.
        Play.Then("mouse " + In + "Heelbrush/Heelbrush00/Mesh", "hover LFootBone2", "wait 1");
        Assert.Equal(relax, R(13));
        Play.Then("hover RFootBone2", "wait 1");
        Assert.True(R(13) > relax);
        relax = R(13);
        Play.Then("leave RFootBone2", "mouse " + In + "Groomer/Groomer00/Mesh", "hover Neck2", "wait 1");
        Assert.True(R(13) > relax);
    }
}

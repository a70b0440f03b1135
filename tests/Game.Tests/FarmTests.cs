/*
 * Plays scripted new games on the Farm through Play and checks the results in profile's static
 * fields, in the live profile component's fields, in EngineHost's level index and in its display
 * list. Each test starts with Play.Start(NewGame) and continues with Play.Then, so its steps run
 * in order in one game. Open and Upgrade wrap a building's menu, and Upgrade goes through Open.
 * The time test steps the clock one second at a time and gathers what it sees, then asserts on all
 * of it at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The Farm's buildings (enter, upgrade, travel), the info building's table, time on the farm.
public class FarmTests
{
    /// <summary>
    /// The opening script of every test here. It ends on the Farm with the first tutorial message
    /// closed.
    /// </summary>
    static readonly string[] NewGame = { "click english", "wait 1", "click New Game", "wait 25", "click buttonBoy", "wait 1", "click Empty 2", "wait 8", "click OK", "wait 1" };
    /// <summary>
    /// Found anew on each use, so it always reads the current profile component. Fields such as
    /// money are static on profile and are read directly.
    /// </summary>
    static profile Prof => (profile)GameObject.Find("profile").GetComponent(typeof(profile));
    /// <summary>
    /// Matches a caption that only contains the text. It is used for a message that is part of a
    /// longer caption.
    /// </summary>
    static bool ShowsPart(string text) => EngineHost.DisplayList.Any(r => r.Caption.Contains(text));

    // A building's menu; in tutorial mode its first click tells about it first.
    static void Open(string building)
    {
        Play.Then("hover " + building + "/Building", "mouse " + building + "/Building", "wait 1");
        if (Play.Shows("OK")) Play.Then("click OK", "wait 1");
    }

    static void Upgrade(string building)
    {
        Open(building);
        // Confirms with Yes and waits, but does not check the outcome. The callers assert the
        // levels and the money.
        Play.Then("click buttonUpgrade", "wait 1", "click Yes", "wait 5");
    }

    [Fact]
    public void ABuildingIsUpgradedAndEnteredAndTheTravelMenuGoesBetweenBuildings()
    {
        Play.Start(NewGame);
        Play.Then("hover well/Well/Building");
        Assert.True(Play.Shows("Well - I."));
        Open("well/Well");
        Play.Then("click buttonUpgrade", "wait 1");
        Assert.True(Play.Shows("Well - Level 2") && Play.Shows("200 gold"));
        Play.Then("click Yes", "wait 5");
        // 800 is what is left after paying the 200 gold the prompt showed. The box count rises
        // with the well level.
        Assert.Equal((800, 2, 2), (profile.money, Prof.wellLevel, Prof.i_boxNumber));
        Open("stable/Stable");
        Play.Then("click buttonEnter", "wait 5", "click OK", "wait 1");
        // Level indices: the Stable is 2, the Granary 3 and the Farm 1. The travel menu
        // (buttonActivate) moves between them.
        Assert.Equal((2, "Stable"), (EngineHost.LevelIndex, profile.currentBuilding));
        Play.Then("click buttonActivate", "wait 1", "click buttonGranary1", "wait 5", "click OK", "wait 1");
        Assert.Equal((3, "Granary"), (EngineHost.LevelIndex, profile.currentBuilding));
        Play.Then("click buttonActivate", "wait 1", "click buttonFarm", "wait 8");
        Assert.Equal((1, "Farm"), (EngineHost.LevelIndex, profile.currentBuilding));
        Play.Then("hover well/Well/Building");
        // The Farm hover now shows level II, so the upgrade survived leaving the Farm and coming
        // back.
        Assert.True(Play.Shows("Well - II."));
        Open("well/Well");
        Play.Then("click buttonUpgrade", "wait 1");
        Assert.True(Play.Shows("Well - Level 3") && Play.Shows("400 gold"));
    }

    [Fact]
    public void UpgradesHaveTheirEffectsNeedTheGoldAndStopAtTheTopLevel()
    {
        Play.Start(NewGame);
        // Enough gold to pay for every upgrade below.
        profile.money = 10000;
        Func<int> herbs = () => Prof.s_itemInventory.Count(r => r.StartsWith("Herb"));
        int items = herbs();
        Upgrade("stable/Stable");
        Assert.Equal(2, Prof.stableLevel);
        // Stable level 2 adds a row whose third field is Colt04.
        Assert.Contains(Prof.s_itemInventory, r => r.Split(',')[2] == "Colt04");
        Upgrade("granary/Granary");
        // The granary upgrade adds 9 herbs to the inventory.
        Assert.Equal((2, items + 9), (Prof.granaryLevel, herbs()));
        for (int i = 0; i < 4; i++) Upgrade("well/Well");
        // Four upgrades take the well from level 1 to 5, and the box count follows the well level,
        // as at level 2 above.
        Assert.Equal((5, 5, 10000 - 400 - 300 - 3000), (Prof.wellLevel, Prof.i_boxNumber, profile.money));
        Open("well/Well");
        Play.Then("click buttonUpgrade", "wait 1");
        // At level 5 a further upgrade is refused with this notice.
        Assert.True(Play.Shows("This building is at its highest level."));
        Play.Then("click OK", "wait 1");
        // 100 gold is below the corral's 300-gold cost. The asserts that follow show that the
        // refusal changes neither the level nor the money.
        profile.money = 100;
        Open("corral/Corral");
        Play.Then("click buttonUpgrade", "wait 1");
        Assert.True(ShowsPart("The upgrade costs 300 gold."));
        Play.Then("click OK", "wait 1");
        Assert.Equal((1, 100), (Prof.corralLevel, profile.money));
    }

    [Fact]
    public void TheInfoBuildingTablesTheTwelveBoxes()
    {
        Play.Start(NewGame);
        // One well upgrade gives two boxes, so the table has one horse and one free box.
        Upgrade("well/Well");
        Open("infoBuilding/InfoBuilding");
        Play.Then("click buttonEnter", "wait 1");
        string[] horse = profile.horsesProperties[1].Split(',');
        // Each column is twelve rows ending in a newline. The box numbers are "1.\n2.\n" followed
        // by ten empty rows.
        Assert.True(Play.Shows("Statistics") && Play.Shows("1.\n2." + new string('\n', 11)));
        // The horse's name, then "Free box", then ten empty rows. The counter column holds
        // horse[6] in row one and nothing for the free box.
        Assert.True(Play.Shows(horse[2] + "\nFree box" + new string('\n', 11)) && Play.Shows(horse[6] + new string('\n', 12)));
        Play.Then("click buttonOK", "wait 1");
        Assert.False(Play.Shows("Statistics"));
    }

    [Fact]
    public void TimeRunsTheCountersSeasonsWeatherAndBonuses()
    {
        string output = Play.Start(NewGame);
        Open("stable/Stable");
        output += Play.Then("click buttonEnter", "wait 5", "click OK", "wait 1", "click buttonActivate", "wait 1", "click buttonFarm", "wait 5");
        Assert.True(Play.Shows("ClockBody") && Play.Shows("ClockHandSecond"));
        // The horse's counter is column 6 of its row. It is checked later to have run down to 0.
        int money = profile.money, counter = int.Parse(profile.horsesProperties[1].Split(',')[6]);
        var weathers = new HashSet<string>();
        var seasons = new HashSet<string>();
        bool gold = false, grown = false;
        // At most 1800 one-second steps. The loop stops early once 600 game seconds have passed
        // and the clover has been found.
        for (int s = 0; s < 1800 && (profile.i_seconds < 600 || !profile.b_clover); s++)
        {
            output += Play.Then("wait 1");
            weathers.Add(profile.s_weather);
            seasons.Add(profile.s_season);
            // A gold notice is a caption in the labelUpgrade30Yellow style that ends in " gold".
            gold |= EngineHost.DisplayList.Any(r => r.Style == "labelUpgrade30Yellow" && r.Caption.EndsWith(" gold"));
            grown |= Play.Shows(profile.horsesProperties[1].Split(',')[2]) && EngineHost.DisplayList.Any(r => r.Caption == "Grown-up_icon");
            // The clover is clicked the first step its leaf exists while b_clover is still false.
            if (!profile.b_clover && GameObject.Find("Locators/clover/Clover/Leaf") != null)
            {
                output += Play.Then("mouse Locators/clover/Clover/Leaf", "wait 1");
                int time = profile.i_seconds;
                output += Play.Then("wait 3");
                // The clock must not advance while the clover message is open: i_seconds is
                // unchanged over 3 seconds.
                Assert.True(Play.Shows("You found a four-leaf clover! It brings luck in the next derby.") && profile.i_seconds == time);
                output += Play.Then("click OK");
            }
        }
        output += Play.Then("wait 10");
        string[] horse = profile.horsesProperties[1].Split(',');
        // By now the row's first field reads "Horse" and the counter reads "0".
        Assert.Equal(("Horse", "0"), (horse[0], horse[6]));
        Assert.True(profile.b_clover && seasons.Contains("Summer") && counter > 0 && grown && weathers.Count > 1 && gold);
        // Gold from the farm's time arrives in whole steps of 50. The difference is printed when
        // the check fails.
        Assert.True(profile.money > money && (profile.money - money) % 50 == 0, "gold " + (profile.money - money));
        Assert.DoesNotContain("Exception", output);
    }
}

/*
 * Plays Gate scenarios. AtGate starts a new game, patches chosen fields of the player's horse row
 * and walks the horse into the Gate (level 6). Watch samples every caption while time passes. Col
 * and SetCol read and rewrite the comma-separated row in profile.horsesProperties[1], which the
 * game reads too. The tests follow the horse's column 4 (Stable, or a derby or quest name) and
 * profile.money before and after each event. Refused checks that a refused choice leaves both
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Derbies with their bets, quests with their gifts, and the warnings for an unfit horse.
public class GateTests
{
    /// <summary>
    /// Column 2 is the default. Warnings and the race line ask for column 3.
    /// </summary>
    static string Word(string label, int column = 2) => dictionary.GetWord(label, "english", column);
    static string Col(int column) => profile.horsesProperties[1].Split(',')[column];

    /// <summary>
    /// The whole row is split, changed and joined back, so the game sees the new value on its next
    /// read.
    /// </summary>
    static void SetCol(int column, string value)
    {
        string[] h = profile.horsesProperties[1].Split(',');
        h[column] = value;
        profile.horsesProperties[1] = string.Join(",", h);
    }

    // A new game's colt grown up on the Farm, its row given the values asked (column, value), then the Gate
    // entered from the Farm, the tutorial closed and the horse walked in.
    static void AtGate(params (int, string)[] set)
    {
        Play.Start("click english", "wait 1", "click New Game", "wait 25", "click buttonBoy", "wait 1", "click Empty 2", "wait 8", "click OK", "wait 121");
        // The patches go in after the colt has grown and before the Gate is entered.
        foreach (var (c, v) in set) SetCol(c, v);
        Play.Then("mouse Buildings/gate/Gate/Building", "wait 1", "click OK", "wait 1", "click buttonEnter", "wait 7", "click OK", "wait 10");
        Assert.Equal(6, EngineHost.LevelIndex);
    }

    // Every caption shown while the game runs for the given seconds.
    static HashSet<string> Watch(float seconds)
    {
        var seen = new HashSet<string>();
        // Half-second steps, so Watch(80) takes 160 samples. A caption shown only between two
        // samples is not seen.
        for (float t = 0; t < seconds; t += 0.5f)
        {
            Play.Then("wait 0.5");
            seen.UnionWith(EngineHost.DisplayList.Select(r => r.Caption));
        }
        return seen;
    }

    [Fact]
    public void DerbyShowsTheRaceThenPaysThePrizeAndTheWonBetsAsGoldNotices()
    {
        // With 1000 in columns 16, 17 and 19 the horse takes first place below. The later test
        // puts 0 there and the horse finishes off the podium.
        AtGate((16, "1000"), (17, "1000"), (19, "1000"));
        string name = Col(2);
        int money = profile.money;
        Play.Then("mouse Derby", "wait 1");
        Assert.True(Play.Shows(Word("Trottle01")) && Play.Shows(name));
        Assert.Equal(10, EngineHost.DisplayList.Count(r => r.Style.StartsWith("label20YellowCenter")));
        // Three stakes of 10 gold each, 30 in all: two with "+" and one with "+ 2".
        Play.Then("click +", "click +", "click + 2", "click OK");
        Assert.Equal(money - 30, profile.money);
        var race = Watch(80);
        // The race line is the ECurrent template, with &H1 replaced by the name and &H2 by the
        // place 1.
        Assert.Contains(Word("ECurrent", 3).Replace("&H1", name).Replace("&H2", "1"), race);
        Assert.Contains(Word("M_DerbyResult"), race);
        Assert.Contains(Word("M_Place1") + " " + name, race);
        // No overtaking line names the horse either way.
        Assert.DoesNotContain(race, c => c.StartsWith(name + " overtakes") || c.EndsWith("overtakes " + name + "."));
        // During the race column 4 holds the derby's name. After the return it reads Stable again.
        Assert.Equal("Trottle01", Col(4));
        var back = Watch(60);
        Assert.Contains(name + " - " + Word("M_Place1"), back);
        Assert.Contains("100 " + Word("M_Gold"), back);
        Assert.Contains("40 " + Word("M_Gold"), back);
        Assert.Contains("12 " + Word("M_Gold"), back);
        Assert.Equal("Stable", Col(4));
        // 30 staked, then the 100 prize and bets paying 40 and 12: a gain of 122.
        Assert.Equal(money - 30 + 100 + 40 + 12, profile.money);
    }

    [Fact]
    public void QuestSendsTheHorseAwayForItsTimeAndAFirstCompletionGivesItsGift()
    {
        AtGate();
        profile prof = (profile)GameObject.Find("profile").GetComponent(typeof(profile));
        int money = profile.money, herbs = prof.s_itemInventory.Count(r => r.Split(',')[2] == "Herb07");
        Play.Then("mouse Quest", "wait 1");
        Assert.True(Play.Shows(Word("Quest01")));
        Play.Then("click OK", "wait 6");
        // While the horse is away, g_horse is null.
        Assert.Null(prof.g_horse);
        Watch(50);
        // Still on the quest after 50 seconds, back within the next 20.
        Assert.Equal("Quest01", Col(4));
        var back = Watch(20);
        Assert.Equal("Stable", Col(4));
        Assert.Contains("100 " + Word("M_Gold"), back);
        Assert.True(Play.Shows(Word("Herb07") + "\n"));
        Assert.Equal(money + 100, profile.money);
        Assert.Equal(herbs + 1, prof.s_itemInventory.Count(r => r.Split(',')[2] == "Herb07"));
        // On a second run of the same quest only the departure is checked.
        Play.Then("click OK", "wait 10", "mouse Quest", "wait 1", "click OK", "wait 6");
        Assert.Equal("Quest01", Col(4));
    }

    [Fact]
    public void BetsPayOnlyWhatWonAndStakesStayWithinTheMoney()
    {
        AtGate((16, "1000"), (17, "1000"), (19, "1000"));
        int money = profile.money;
        // "2nd" moves the "+" stake of 10 to second place, which a winner does not get. Only the
        // 12 from "+ 2" is paid, so the net is +92.
        Play.Then("mouse Derby", "wait 1", "click 2nd", "click +", "click + 2", "click OK");
        var seen = Watch(140);
        Assert.Contains(Col(2) + " - " + Word("M_Place1"), seen);
        Assert.DoesNotContain("24 " + Word("M_Gold"), seen);
        Assert.Equal(money - 20 + 100 + 12, profile.money);

        // A fresh game whose horse has 0 in those columns.
        AtGate((16, "0"), (17, "0"), (19, "0"));
        money = profile.money;
        profile.money = 15;
        Play.Then("mouse Derby", "wait 1", "click +", "click +", "click + 2");
        // With 15 gold the stakes stop at 10 and 0: the first "+" takes 10 and nothing further
        // fits.
        Assert.True(Play.Shows("10 " + Word("M_Gold")) && Play.Shows("0 " + Word("M_Gold")));
        Play.Then("click Cancel", "wait 1");
        Assert.Equal(15, profile.money);
        Assert.Equal("Stable", Col(4));

        // The original money is restored. Both 10-gold stakes are then lost, because the horse
        // finishes off the podium.
        profile.money = money;
        Play.Then("mouse Derby", "wait 1", "click +", "click + 2", "click OK");
        seen = Watch(140);
        Assert.Contains(seen, c => c.StartsWith(Col(2) + " - ") && !c.EndsWith(Word("M_Place1")) && !c.EndsWith(Word("M_Place2")) && !c.EndsWith(Word("M_Place3")));
        Assert.Equal(money - 20, profile.money);
    }

    // OK on the sign's choice (its n-th entry, with a stake on a derby) is refused with the warning; the horse and the money stay.
    static void Refused(string sign, string warning, int next = 0)
    {
        int money = profile.money;
        // Only a derby gets a stake. Any other sign gets an empty step instead.
        Play.Then("mouse " + sign, "wait 1", sign == "Derby" ? "click +" : "");
        for (int i = 0; i < next; i++) Play.Then("click Next", "wait 1");
        Play.Then("click OK", "wait 1");
        Assert.True(Play.Shows(Word(warning, 3)), warning);
        Play.Then("click OK", "wait 1");
        Assert.Equal("Stable", Col(4));
        Assert.Equal(money, profile.money);
    }

    [Fact]
    public void AnIllTiredOrUntrainedHorseGetsTheWarningAndStays()
    {
        // "Illness01" in column 8 gives the health warning. A low column 13 gives the relaxation
        // warning at both signs. With 5 in column 11 the quest after one Next is refused as
        // untrained.
        AtGate((8, "Illness01"));
        Refused("Derby", "M_HorseNotHealthy");
        SetCol(8, "");
        SetCol(13, "1000");
        Refused("Derby", "M_HorseNotRelaxed");
        Refused("Quest", "M_HorseNotRelaxed");
        SetCol(13, "8000000");
        SetCol(11, "5");
        Refused("Quest", "M_HorseNotTrained", 1);
        // With column 1 set to "Superhorse02", one Next shows Quest06 and not Quest07.
        SetCol(1, "Superhorse02");
        Play.Then("mouse Quest", "wait 1", "click Next", "wait 1");
        Assert.True(Play.Shows(Word("Quest06")) && !Play.Shows(Word("Quest07")));
    }

    [Fact]
    public void AQuestThatTakesTheHorseForGoodIsAutoSavedFirst()
    {
        AtGate((11, "5"), (13, "8000000"));
        // The key is deleted first, so a non-empty value afterwards proves that the quest's
        // auto-save wrote it.
        PlayerPrefs.DeleteKey("date1");
        Play.Then("mouse Quest", "wait 1");
        Assert.True(Play.Shows(Word("Quest06")));
        Play.Then("click OK");
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("date1"));
        Assert.Contains(Word("M_AutoSave"), Watch(4));
    }
}

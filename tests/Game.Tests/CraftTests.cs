using System.Linq;
using UnityEngine;
using Xunit;

// The Granary's mortar and recipe book, the Blacksmith's anvil and horseshoe; the mix's branches.
public class CraftTests
{
    static string Word(string label, int column = 3) => dictionary.GetWord(label, "english", column);
    static string Horse => profile.horsesProperties[1];
    static profile P => (profile)GameObject.Find("profile").GetComponent(typeof(profile));
    static int Herbs => P.s_itemInventory.Count(r => r.StartsWith("Herb,"));

    // A new game; its colt grown up on the Farm (two minutes), then the building entered from there, its tutorials closed.
    static void Enter(string building)
    {
        string b = building.ToLower() + "/" + building + "/Building";
        Play.Start("click english", "wait 1", "click New Game", "wait 25", "click buttonBoy", "wait 1", "click Empty 2", "wait 8", "click OK", "wait 122");
        Assert.DoesNotContain("no control", Play.Then("hover " + b, "mouse " + b, "wait 1", "click OK", "wait 1", "click buttonEnter", "wait 6", "click OK", "wait 1"));
        Assert.Equal(building, profile.currentBuilding);
    }

    // The maker clicked (its tutorial's OK opens the shop), then each ingredient's icon clicked and dropped on it.
    static void Put(string maker, params string[] items)
    {
        Play.Then("mouse " + maker, "wait 1", "click OK", "wait 1");
        foreach (string item in items) Play.Then("click " + item + "_icon_off", "mouse " + maker);
    }

    // The arrow game of n arrows at a speed: the four arrow keys as each arrow crosses the middle of its track
    // (or none), then the result window.
    static void Arrows(int n, float speed, bool play = true)
    {
        if (!play) { Play.Then("wait " + (n * 2 / speed + 9)); return; }
        Play.Then("wait " + (2 + 2.46f / speed - 0.02f));
        for (int i = 0; i < n; i++) Play.Then("key left", "key right", "key up", "key down", "wait " + (2 / speed - 0.08f));
        Play.Then("wait 7");
    }

    [Fact]
    public void MortarMixesAKnownRecipeIntoAPotionForTheHorseAndTheBookSellsARecipe()
    {
        Enter("Granary");
        int money = profile.money;
        Put("Mortar", "Herb03", "Herb02", "Herb01");
        Assert.Equal(money - 30, profile.money);
        Arrows(5, 1);
        Assert.True(Play.Shows("100 %") && Play.Shows("A"));
        Play.Then("click buttonOK", "wait 3");
        Assert.True(Play.Shows(Word("M_Mixsuccess")));
        Play.Then("click OK", "wait 1", "click OK", "mouse Mortar", "mouse Head", "wait 1");
        Assert.EndsWith(";Potion01", Horse.Split(',')[7]);

        Play.Then("mouse Book", "wait 3");
        Assert.True(Play.Shows(Word("M_ResearchDrugQuestion")) && Play.Shows("90 gold") && Play.Shows("Unknown_icon_off"));
        money = profile.money;
        Play.Then("click buttonOK");
        Assert.Equal(money - 90, profile.money);
        Play.Then("wait 0.1");
        Assert.True(Play.Shows(Word("M_Potion01")) && Play.Shows("Herb01_icon_off"));
        Assert.Equal("Herb01,Herb02,Herb03,Potion01", P.s_goodMixtures.Cast<string>().Single());
    }

    [Fact]
    public void AnvilMakesAHorseshoeThatGoesOnTheHoof()
    {
        Enter("Blacksmith");
        Put("Anvil", "Metal03", "Metal02", "Metal01");
        Arrows(5, 1);
        Play.Then("click buttonOK", "wait 1");
        Assert.True(Play.Shows(Word("M_Mixsuccess")));
        Play.Then("click OK", "wait 1", "click OK", "mouse HorseShoe", "mouse LFootBone2", "wait 1");
        Assert.EndsWith(";Shoe01", Horse.Split(',')[7]);
        Assert.Null(GameObject.Find("HorseShoe"));
    }

    // A level-5 recipe plays its faster, longer game (and is not in a level-1 Granary's book); a failed grade after
    // a success refunds the herbs; an unknown mix loses them.
    [Fact]
    public void MixBranches()
    {
        Enter("Granary");
        Put("Mortar", "Herb09", "Herb07", "Herb03");
        Arrows(10, 2);
        Assert.True(Play.Shows("100 %"));
        Play.Then("click buttonOK", "wait 3", "click OK", "wait 1", "click OK", "mouse Mortar", "mouse Head", "wait 1");
        Assert.EndsWith(";Elixir", Horse.Split(',')[7]);

        int money = profile.money;
        Put("Mortar", "Herb06", "Herb05", "Herb04");
        Arrows(5, 1, false);
        Assert.True(Play.Shows("0 %") && Play.Shows("F"));
        Play.Then("click buttonOK", "wait 3");
        Assert.True(Play.Shows(Word("M_MixArrowBad")));
        Assert.Equal(money, profile.money);
        Assert.Equal(6, Herbs);

        Play.Then("click OK", "wait 1");
        Put("Mortar", "Herb04", "Herb02", "Herb01");
        Play.Then("wait 5");
        Assert.True(Play.Shows(Word("M_Mixbad")));
        Assert.Equal(money - 35, profile.money);
        Assert.Equal(3, Herbs);

        Play.Then("click OK", "mouse Book", "wait 3", "click buttonNext 2", "wait 0.1", "click buttonNext 2", "wait 0.1");
        Assert.True(Play.Shows("Page 2") && !Play.Shows("Page 3"));

        profile.money = 30; // a bought herb leaves too little for the next one shown
        Play.Then("click buttonCancel", "wait 1");
        Put("Mortar", "Herb05");
        Play.Then("click Herb08_icon_off", "wait 0.1");
        Assert.True(Play.Shows(Word("M_NotEnoughMoney")) && profile.money == 15);
    }
}

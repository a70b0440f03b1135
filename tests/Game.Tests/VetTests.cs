/*
 * Gets grown horses into the Stable, forces an illness into box 1's row and walks through the
 * stethoscope, the vet's offer and the medicine. It then brushes horses into breeding mood and
 * checks the foal and the box limit. Columns read here: 2 name, 8 illness, 9 a treatment counter
 * with -1 untreated, 14 mood and 25 breeding state. A bought colt goes into box 2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stethoscope finds the illness, the medicine bought and given heals it; two horses in breeding mood give a foal.
public class VetTests
{
    static profile Prof => (profile)GameObject.Find("profile").GetComponent(typeof(profile));
    static string Col(int box, int column) => profile.horsesProperties[box].Split(',')[column];
    static bool Styled(string style) => EngineHost.DisplayList.Any(r => r.Style == style);
    /// <summary>
    /// Command strings for picking up the stethoscope and the sponge; Ask is the question appended
    /// after the illness description.
    /// </summary>
    const string In = "/Inside/InsideBuilding/", Scanner = "mouse " + In + "Scanner/Scanner00/Mesh", Sponge = "mouse " + In + "Sponge/Sponge00/Mesh";
    const string Ask = "Your horse is ill. The medicine costs 60 gold.\nDo you want to buy it?";

    // A new game, the Well upgraded for each extra box, the Stable entered, a colt bought if asked; all grown up after 120 s.
    static void Stable(int wells = 0, bool colt = false)
    {
        Play.Start("click english", "wait 1", "click New Game", "wait 25", "click buttonGirl", "wait 1", "click Empty", "wait 8", "click OK", "wait 1");
        for (int i = 0; i < wells; i++)
            Then("hover well/Well/Building", "mouse well/Well/Building", "wait 1", "click buttonUpgrade", "wait 1", "click Yes", "wait 5", "leave well/Well/Building");
        Then("hover stable/Stable/Building", "mouse stable/Stable/Building", "wait 1", "click buttonEnter", "wait 6");
        // The colt is bought from the empty box 2 and placed there, so the bar stays on box 2.
        if (colt) Then("click buttonNext", "wait 3", "click toggleShop", "wait 1", "click Colt02_icon_off", "mouse " + In + "Horse/Colt00/Box", "wait 2");
        Then("wait 120");
    }

    // Commands, then the tutorial's OK when they brought a page up.
    static void Then(params string[] commands)
    {
        foreach (string c in commands)
        {
            Play.Then(c);
            if (c.StartsWith("wait") && Play.Shows("OK")) Play.Then("click OK", "wait 0.5");
        }
    }

    // The horse back ill from a quest, untreated (a quest brings an illness back only by chance, after minutes of play).
    static void Ill(string illness)
    {
        string[] h = profile.horsesProperties[1].Split(',');
        h[8] = illness; h[9] = "-1";
        profile.horsesProperties[1] = string.Join(",", h);
    }

    // Both horses brushed into breeding mood, then the first one's breeding button, its tutorial page and the other horse.
    static void Breed()
    {
        // Twelve seconds of sponge on the head bring the current horse, box 2, into breeding mood;
        // the second mouse on the sponge puts it down before moving to box 1.
        Play.Then(Sponge, "hover Head", "wait 12", "leave Head", Sponge);
        Then("click buttonPrev", "wait 3");
        Play.Then(Sponge, "hover Head", "wait 12", "leave Head", Sponge);
        Then("click buttonBreeding", "wait 1");
        // Partner buttons read the other horse's column 2 name followed by " - I.".
        Play.Then("click " + Col(2, 2) + " - I.", "wait 1");
    }

    [Fact]
    public void TheStethoscopeFindsTheIllnessAndTheMedicineBoughtAndGivenHealsIt()
    {
        Stable();
        int money = profile.money;
        Play.Then(Scanner, "mouse SpineRoot", "wait 1");
        Assert.True(Play.Shows("Your horse is healthy."));
        Play.Then("click OK", "wait 0.5");
        Ill("Illness01");
        // The stethoscope is still in hand after OK, so SpineRoot is checked again directly.
        Play.Then("mouse SpineRoot", "wait 1");
        Assert.True(Play.Shows("Your horse has a cold. It relaxes more slowly.\n" + Ask));
        Play.Then("click Yes", "wait 0.5");
        ParticleEmitter fx = GameObject.Find(In + "Medicine/Medicine00/Mesh/MedicineFX").particleEmitter;
        // Yes takes 60 gold and switches the medicine's particle emitter on.
        Assert.True(profile.money == money - 60 && fx.emit);
        Play.Then("mouse " + In + "Medicine/Medicine00/Mesh", "mouse Head", "wait 1");
        // Giving it at the head keeps the illness but starts the counter at 59; 64 s later it is 0
        // with the illness cleared, the effect gone and no further charge.
        Assert.Equal(("Illness01", "59"), (Col(1, 8), Col(1, 9)));
        Assert.True(GameObject.Find("HorseHealingFX(Clone)") != null && !fx.emit && Prof.o_currentIcon.typeName == "");
        Play.Then("wait 64");
        Assert.Equal(("", "0", money - 60), (Col(1, 8), Col(1, 9), profile.money));
        Assert.Null(GameObject.Find("HorseHealingFX(Clone)"));
    }

    [Fact]
    public void TheVetNeedsAKnownIllnessAndTheGoldAndTakesNoForAnAnswer()
    {
        Stable();
        int money = profile.money;
        Ill("Illness02");
        Play.Then(Scanner, "mouse SpineRoot", "wait 1");
        // An unknown illness gets no price offer at all.
        Assert.True(Play.Shows("Your horse is ill. The vet does not know this illness yet. Upgrade the granary."));
        Ill("Illness01");
        Play.Then("click OK", "wait 0.5", "mouse SpineRoot", "wait 1");
        Assert.True(Play.Shows("Your horse has a cold. It relaxes more slowly.\n" + Ask));
        Play.Then("click No", "wait 0.5", "mouse " + In + "Medicine/Medicine00/Mesh");
        // After No the medicine cannot be picked up and no gold is taken.
        Assert.True(profile.money == money && Prof.o_currentIcon.typeName == "");
        profile.money = 50;
        Play.Then(Scanner, "mouse SpineRoot", "wait 1");
        // Fifty gold is under the 60 price, so the offer becomes a refusal.
        Assert.True(Play.Shows("You do not have enough gold.") && profile.money == 50);
    }

    [Fact]
    public void TwoHorsesInBreedingModeGiveAFoalInTheFreeBox()
    {
        // Two upgrades give a third box for the foal; box 1 and the colt in box 2 are the parents.
        Stable(wells: 2, colt: true);
        Breed();
        Assert.Equal(("Colt", 3), (Col(3, 0), Prof.horseNumber));
        // Both parents are marked NoBreed in column 25, and the bar shows the no-breeding button.
        Assert.True(Col(1, 25) == "NoBreed" && Col(2, 25) == "NoBreed" && Styled("buttonNoBreeding"));
        Play.Then("click buttonNoBreeding", "wait 0.1");
        Assert.True(Play.Shows("This horse cannot breed now"));
    }

    [Fact]
    public void WithNoFreeBoxBreedingWarnsAndNothingChanges()
    {
        // One upgrade leaves both boxes filled, so breeding is refused and column 25 stays empty.
        Stable(wells: 1, colt: true);
        Breed();
        Assert.True(Play.Shows("There is no free box for the foal. Upgrade the well first."));
        Assert.Equal((2, ""), (Prof.horseNumber, Col(1, 25)));
        Play.Then("click OK", "wait 0.5");
        Assert.True(Styled("buttonBreeding"));
    }

    // Twelve horses in breeding mood, as a saved full stable holds them (buying them all is no short path).
    [Fact]
    public void AFullStableListsAllElevenPartners()
    {
        Stable();
        for (int b = 1; b <= 12; b++)
        {
            // Each row copies box 1's row with name H1 to H12 and mood 10000000.
            string[] h = profile.horsesProperties[1].Split(',');
            h[2] = "H" + b; h[14] = "10000000";
            profile.horsesProperties[b] = string.Join(",", h);
        }
        Prof.i_boxNumber = Prof.horseNumber = 12;
        Then("wait 0.1", "click buttonBreeding", "wait 1");
        // Every horse but the current one is listed: eleven partner buttons.
        Assert.Equal(11, EngineHost.DisplayList.Count(r => r.Style == "buttonName"));
        Play.Then("click H12 - I.", "wait 1");
        Assert.True(Play.Shows("There is no free box for the foal. Upgrade the well first.") && Prof.horseNumber == 12);
    }
}

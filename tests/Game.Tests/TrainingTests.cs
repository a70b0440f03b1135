using System.Linq;
using UnityEngine;
using Xunit;

// A training chosen in the Corral, the block and rhythm games, the result window and the horse's gains.
public class TrainingTests
{
    static string[] Horse => profile.horsesProperties[1].Split(',');

    static void SetHorse(int column, string value)
    {
        string[] h = Horse;
        h[column] = value;
        profile.horsesProperties[1] = string.Join(",", h);
    }

    // A new game on the Farm until its colt has grown up, then into the Corral.
    static void ToCorral()
    {
        Play.Start("click english", "wait 1", "click New Game", "wait 25", "click buttonGirl", "wait 1", "click Empty", "wait 8", "click OK", "wait 121",
            "hover corral/Corral/Building", "mouse corral/Corral/Building", "wait 1", "click OK", "wait 1", "click buttonEnter", "wait 6", "click OK", "wait 1");
        Assert.Equal(5, EngineHost.LevelIndex);
    }

    // The sign lists the trainings (A, B, C, D); Next pages to the chosen one, then the Training level's tutorial is closed.
    static string Choose(int next)
    {
        Play.Then("mouse TrainingSign");
        for (int i = 0; i < next; i++) Play.Then("click Next", "wait 0.1");
        return Play.Then("click OK", "wait 6", "click OK", "wait 5.1");
    }

    // Plays as a player watching the track: each key when its mark is `ahead` units before NowObject, until the result.
    static void Ride(float ahead)
    {
        for (int f = 0; f < 3000 && !Play.Shows("Training result"); f++)
        {
            float now = GameObject.Find("NowObject").transform.position.z;
            string key = null;
            foreach (Component c in Object.FindObjectsOfType(typeof(iconTick)).Concat(Object.FindObjectsOfType(typeof(rhythmArrow))))
            {
                float d = c.transform.position.z - now;
                if (d < ahead && d > ahead - 0.5f) key = c is rhythmArrow a ? a.s_key : c.transform.parent.name.ToLower();
            }
            if (key != null) EngineHost.Key(key); else EngineHost.Frame();
        }
        Play.Then("wait 5");
    }

    static void Back()
    {
        Play.Then("click buttonOK", "wait 6");
        Assert.Equal(5, EngineHost.LevelIndex);
        Play.Then("click OK", "wait 1");
        Assert.Equal("Stable", Horse[4]);
    }

    [Fact]
    public void TheBlockTrainingIsPlayedWithTheArrowKeysAndRaisesTheHorsesStats()
    {
        ToCorral();
        Choose(0);
        Assert.Equal((7, "TrainingA01"), (EngineHost.LevelIndex, profile.currentTraining));
        Ride(0.1f);
        Assert.True(Play.Shows("A") && Play.Shows("100 %"));
        Back();
        Assert.Equal(("45", "55", "6500000"), (Horse[15], Horse[16], Horse[13]));
    }

    [Fact]
    public void TheRhythmTrainingIsPlayedWithTheArrowKeysAndRaisesTheHorsesStats()
    {
        ToCorral();
        Play.Then("mouse TrainingSign", "click Next", "wait 0.1", "click Next", "wait 0.1");
        Assert.True(Play.Shows("Training") && Play.Shows("Sled pulling 1") && !Play.Shows("Quest"));
        Play.Then("click OK", "wait 6", "click OK", "wait 5.1");
        Assert.Equal("TrainingC01", profile.currentTraining);
        Ride(0.1f);
        Assert.True(Play.Shows("A") && Play.Shows("100 %"));
        Back();
        Assert.Equal(("45", "45"), (Horse[15], Horse[17]));
    }

    [Fact]
    public void TheGradeFollowsTheKeysAndTheCombosAndTheWeatherAddsToTheGains()
    {
        ToCorral();
        profile.s_weather = "Rainbow";
        Choose(1);
        Ride(1.5f);
        Assert.True(Play.Shows("A") && Play.Shows("79 %"));
        Back();
        Assert.Equal(("49", "44"), (Horse[18], Horse[19]));
        Choose(2);
        Ride(1f);
        Assert.True(Play.Shows("F") && Play.Shows("0 %"));
        Back();
        // Early keys break every combo: only the weather's tenth of the gains (10) is left.
        Assert.Equal(("31", "31", "5000000"), (Horse[15], Horse[17], Horse[13]));
    }

    [Fact]
    public void ATiredOrIllHorseIsWarnedAndEscapeAsksBeforeTheTrainingIsLeft()
    {
        ToCorral();
        SetHorse(13, "1000000");
        Play.Then("mouse TrainingSign", "click OK", "wait 0.1");
        Assert.True(Play.Shows("Your horse is too tired. Let it rest and care for it first."));
        SetHorse(13, "8000000");
        SetHorse(8, "Illness01");
        Play.Then("click OK", "mouse TrainingSign", "click OK", "wait 0.1");
        Assert.True(Play.Shows("Your horse is ill. Heal it first."));
        SetHorse(8, "");
        Play.Then("click OK");
        string output = Choose(0) + Play.Then("key escape", "wait 0.1");
        Assert.True(Play.Shows("Do you want to stop the training?"));
        output += Play.Then("click No", "wait 0.1", "key escape", "wait 0.1", "click Yes", "wait 6");
        Assert.Equal(5, EngineHost.LevelIndex);
        Assert.Equal(("Stable", "30", "8000000"), (Horse[4], Horse[15], Horse[13]));
        Assert.DoesNotContain("Exception", output);
    }
}

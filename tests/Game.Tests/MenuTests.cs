/*
 * Drives the title and in-game menus through Play's scripted clicks, key presses and waits. It
 * then checks what each run left behind: captions in EngineHost.DisplayList, profile fields,
 * PlayerPrefs keys and EngineHost.LevelIndex. Play.Start points each run at a new prefs file. A
 * test that needs a save to survive a restart therefore calls Program.Start on its own, which
 * leaves EngineHost.PrefsPath as it was.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The language menu, the main menu's new game, continue and load, and the in-game menu.
public class MenuTests
{
    /// <summary>
    /// Clicks the second control captioned Empty in the save menu, which the new-game test shows as
    /// save index 1, leaving date0 unwritten; the 25 s wait covers the story pages.
    /// </summary>
    static readonly string[] NewGameInSlot1 = { "click english", "wait 1", "click New Game", "wait 25", "click buttonBoy", "wait 1", "click Empty 2", "wait 8" };

    static string Word(string file, string label) =>
        File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources", file + ".txt")).First(l => l.StartsWith(label + "@")).Split('@')[2];

    /// <summary>
    /// n counts from 1, so Control("00:00", 2) is the second record with that caption in display
    /// order; ElementAt throws when there are fewer.
    /// </summary>
    static GuiRecord Control(string caption, int n = 1) => EngineHost.DisplayList.Where(r => r.Caption == caption).ElementAt(n - 1);

    // The Farm after a new game, its tutorial closed.
    static void InGame()
    {
        Play.Start(NewGameInSlot1);
        Play.Then("click OK", "wait 1");
    }

    [Fact]
    public void LanguageMenuMakesTheMainMenuSpeakIt()
    {
        // Each tuple holds the button caption, the value expected in profile.language and the
        // resource file with that language's menu words.
        foreach (var (button, language, file) in new[] { ("french", "french", "qdtsDB_FR"), ("espanol", "spanish", "qdtsDB_ES"),
            ("german", "german", "qdtsDB_DE"), ("english", "english", "qdtsDB_EN") }) // English last: it stays for the next test
        {
            Assert.DoesNotContain("no control", Play.Start("click " + button, "wait 1"));
            Assert.Equal(language, profile.language);
            // The captions come from the language's own file, so the check holds whatever the
            // words are; the language name is the failure message.
            Assert.True(Play.Shows(Word(file, "M_NewGame")) && Play.Shows(Word(file, "M_LoadGame")), language);
        }
    }

    [Fact]
    public void NewGameTellsTheStoryThenCharacterSlotAndTheFarmWithItsTutorial()
    {
        Play.Start("click english", "wait 1", "click New Game", "wait 1");
        Assert.True(Play.Shows(dictionary.GetWord("Story01", "english", 3)));
        Play.Then("wait 24", "click buttonBoy", "wait 1");
        Assert.True(Play.Shows("Save Game") && Play.Shows("Empty"));
        Play.Then("click Empty 2", "wait 8");
        Assert.Equal(1, EngineHost.LevelIndex);
        Assert.True(Play.Shows(dictionary.GetWord("M_Farm", "english", 2)) && Play.Shows("OK"));
        Assert.Equal("Boy", PlayerPrefs.GetString("s_character1"));
        Assert.Equal(1, PlayerPrefs.GetInt("i_currentSaveIdx"));
        // PlayerPrefs.GetString returns an empty string for a missing key, so this checks that
        // slot 0 was never written.
        Assert.Equal(string.Empty, PlayerPrefs.GetString("date0"));
    }

    [Fact]
    public void ContinueLoadsTheLastSlotAndIsGreyedOutWithoutASave()
    {
        Play.Start("click english", "wait 1");
        // With no save both buttons are listed but disabled, and clicking Continue does not leave
        // the menu, level 0.
        Assert.False(Control("Continue").Enabled);
        Assert.False(Control("Load Game").Enabled);
        Play.Then("click Continue", "wait 3");
        Assert.Equal(0, EngineHost.LevelIndex);

        Play.Start(NewGameInSlot1);
        Program.Start(); // the same player's next start: the saves are kept
        Play.Then("click english", "wait 1");
        Assert.True(Control("Continue").Enabled);
        Play.Then("click Continue", "wait 8");
        Assert.Equal(1, EngineHost.LevelIndex);
        Assert.Equal(1, ((profile)GameObject.Find("profile").GetComponent(typeof(profile))).i_currentSaveIdx);
    }

    [Fact]
    public void LoadMenuListsTheSlotsAndLoadsOnlyAFilledOne()
    {
        Play.Start(NewGameInSlot1);
        (int, string) saved = (profile.money, profile.horsesProperties[1].Split(',')[2] + profile.horsesProperties[1].Split(',')[7]);
        Program.Start();
        (profile.money, profile.horsesProperties[1]) = (0, string.Empty); // the next run starts with nothing
        Play.Then("click english", "wait 1", "click Load Game", "wait 0.1");
        // Only the filled slot shows 00:00 and Boy; four Empty slots are listed disabled, so
        // clicking the first of them keeps the game at level 0.
        Assert.Equal(4, EngineHost.DisplayList.Count(r => r.Caption == "Empty" && !r.Enabled));
        Assert.True(Play.Shows("00:00") && Play.Shows("Boy"));
        Play.Then("click Empty", "wait 8");
        Assert.Equal(0, EngineHost.LevelIndex);
        Play.Then("click 00:00", "wait 8");
        Assert.Equal(1, EngineHost.LevelIndex);
        Assert.Equal(saved, (profile.money, profile.horsesProperties[1].Split(',')[2] + profile.horsesProperties[1].Split(',')[7]));
    }

    [Fact]
    public void InGameSaveWritesOnlyAnEmptySlotAndItsLoadMenuLoadsIt()
    {
        InGame();
        Play.Then("key escape", "click Save Game", "wait 0.1");
        Assert.False(Control("00:00").Enabled);
        Play.Then("click 00:00", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("i_currentSaveIdx"));
        // The first Empty slot is slot 0: saving there writes date0, moves the current index to 0
        // and returns to the in-game menu with Options.
        Play.Then("click Empty", "wait 0.1");
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("date0"));
        Assert.Equal(0, PlayerPrefs.GetInt("i_currentSaveIdx"));
        Assert.True(Play.Shows("Options"));
        // Both slots now show 00:00; the second is slot 1, which loads and sets the index back to
        // 1.
        Play.Then("click Load Game", "wait 0.1", "click 00:00 2", "wait 8");
        Assert.Equal(1, PlayerPrefs.GetInt("i_currentSaveIdx"));
        Assert.Equal(1, EngineHost.LevelIndex);
        Assert.True(profile.b_ready);
    }

    [Fact]
    public void InGameMenuGoesBackAndQuitsAfterItsQuestions()
    {
        InGame();
        Play.Then("key escape");
        // Escape opens the in-game menu and clears profile.b_ready; leaving the menus sets it
        // again.
        Assert.False(profile.b_ready);
        Play.Then("click Options", "wait 0.1", "click Back", "wait 0.1", "click " + dictionary.GetWord("M_QuitMenu", "english", 2), "wait 0.1");
        Assert.True(profile.b_ready && !Play.Shows("Options"));
        Play.Then("key escape", "key escape");
        Assert.True(profile.b_ready);
        // No keeps the game running; Yes leads to a second question, about saving, whose Yes quits
        // and writes a positive i_seconds1.
        Play.Then("key escape", "click Quit Game", "wait 0.1", "click No", "wait 2");
        Assert.True(profile.b_ready && !EngineHost.Quit);
        Play.Then("key escape", "click Quit Game", "wait 0.1", "click Yes", "wait 0.1");
        Assert.True(Play.Shows(dictionary.GetWord("M_QuitSaveGameQuestion", "english", 3)));
        Play.Then("click Yes", "wait 0.1");
        Assert.True(EngineHost.Quit);
        Assert.True(PlayerPrefs.GetInt("i_seconds1") > 0);
    }

    [Fact]
    public void OptionsOkKeepsAndCancelRestoresThisVisitsValues()
    {
        InGame();
        try
        {
            Play.Then("key escape", "click Options", "wait 0.1");
            Play.Then("click Sound", "wait 0.1", "click hSlider", "click buttonOK", "wait 0.1");
            Play.Then("click Sound", "wait 0.1", "click hSlider 2", "click buttonCancel", "wait 0.1");
            Assert.Equal((0.5f, 1f), (profile.f_musicVolume, profile.f_soundVolume));
            Play.Then("click Graphics", "wait 0.1", "click hSlider", "click buttonOK", "wait 0.1");
            // Set directly between visits, so Cancel must restore the value held when the window
            // opened, 0.8, which the ambient light's red channel then carries.
            profile.f_brightness = 0.8f;
            Play.Then("click Graphics", "wait 0.1", "click hSlider 2", "click buttonCancel", "wait 0.1");
            Assert.Equal((QualityLevel.Simple, 0.8f), (QualitySettings.currentLevel, RenderSettings.ambientLight.r));
            Play.Then("click Settings", "wait 0.1", "click toggleAutoSaveOff", "click buttonOK", "wait 0.1");
            Play.Then("click Settings", "wait 0.1", "click toggleTutorialOff", "click buttonCancel", "wait 0.1");
            Assert.Equal((false, true), (profile.b_autoSave, profile.b_tutorial));
            Play.Then("click Facebook", "wait 0.1", "click toggleFacebookOff", "click buttonOK", "wait 0.1");
            Play.Then("click Facebook", "wait 0.1", "click toggleFacebookOn", "click buttonCancel", "wait 0.1");
            Assert.False(profile.b_facebookEnabled);
        }
        finally
        {
            // Put back even when an assertion above throws, so later tests start from these
            // profile values.
            profile.f_musicVolume = profile.f_soundVolume = 1;
            profile.f_brightness = 0.5f;
            profile.b_autoSave = profile.b_tutorial = profile.b_facebookEnabled = true;
        }
    }
}

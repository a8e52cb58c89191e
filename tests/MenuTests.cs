/*
 * Starts from the main menu and checks the player rows, the mode buttons that depend on the number
 * of rows, the settings page, rules paging, saved music volume, high-score reset and the title
 * screen. Each test scripts clicks, typing, choices, slides and frame waits as strings, then looks
 * up components by name and checks them. Files in the saves folder carry values across a
 * Host.Start, which one test uses to check that the music volume is restored.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Session
{
    [Fact]
    public void PlayerRowsSetNameKindAndLookAndEnableModesByCount()
    {
        // Mode buttons follow the row count. With one row Elimination is disabled, with three
        // GrandPrix is enabled, and with none Classic is disabled and clicking it starts no game.
        Assert.False(Get<Button>("Elimination").interactable);
        Do("click AddPlayer", "click AddPlayer", "wait 1");
        Assert.Equal(3, One<viewArea>().players.Count);
        Assert.True(Get<Button>("GrandPrix").interactable);

        // Type option 1 makes the row a computer, and die option 3 is the "trees" look.
        Do("type Name#2 Ann", "choose Type#2 1", "choose Die#2 3");
        playerInfo ann = One<viewArea>().players[1].GetComponent<playerInfo>();
        Assert.Equal(("Ann", false, "trees", 3), (ann.playerName, ann.human, ann.dieLook.name, ann.optionChosen));

        // Option 9 lies past the nine named looks. After 40 frames optionChosen must still fall in
        // 0 to 8, with the label naming one of them.
        Do("choose Die#1 9", "wait 40");
        playerInfo first = One<viewArea>().players[0].GetComponent<playerInfo>();
        Assert.InRange(first.optionChosen, 0, 8);
        Assert.Contains(Get<Text>("Label#2").text, new[] { "basic", "hearts", "stars", "trees", "colors", "numbers", "numerals", "donuts", "wood" });
        // Opening the second row's list fills it with images named after a look and face 1.
        Do("click Die#2", "wait 40");
        Assert.Matches("^(basic|hearts|stars|trees|colors|numbers|numerals|donuts|wood) 1$", Get<Image>("Item Image#10").sprite.name);

        // After the two deletions, Ann's row is the one left, and a single row enables Classic but
        // not Elimination.
        Do("click Delete#1", "click Delete#2", "wait 1");
        Assert.Equal("Ann", One<playerInfo>().playerName);
        Assert.False(Get<Button>("Elimination").interactable);
        Assert.True(Get<Button>("Classic").interactable);
        Do("click Delete", "wait 1");
        Assert.False(Get<Button>("Classic").interactable);
        Do("click Classic", "wait 1");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<psychoDice>());
    }

    [Fact]
    public void GeneratorWritesANameIntoTheRow()
    {
        Do("click Generate");
        string name = Get<InputField>("Name").text;
        // A generated name has at least three letters and appears in both the input field and the
        // row's playerName.
        Assert.Matches("^[A-Za-z]{3,}$", name);
        Assert.Equal(name, One<playerInfo>().playerName);
    }

    [Fact]
    public void StartingNeedsEveryNameThenCarriesThePlayersToTheGame()
    {
        Do("click AddPlayer", "type Name#1 Ann", "click Classic", "wait 1");
        // With the second name blank, Classic does not start: the placeholder reads "Needs a Name"
        // and the field is no longer white.
        Assert.Equal("Needs a Name", Get<Text>("Placeholder#2").text);
        Assert.NotEqual(Color.white, Get<Image>("Name#2").color);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<psychoDice>());

        // Once every row is named, the names, humanity flags and lower-case mode reach playerList,
        // and Ann takes the first turn.
        Do("type Name#2 Bob", "choose Type#2 1", "click Elimination", "wait 2");
        playerList players = One<playerList>();
        Assert.Equal(new[] { "Ann", "Bob" }, players.names);
        Assert.Equal(new[] { true, false }, players.humanity);
        Assert.Equal("elimination", players.mode);
        Assert.Equal("Ann's turn", One<psychoDice>().turnText.text);
    }

    [Fact]
    public void SettingsAndBackSwapThePages()
    {
        // Host.Find throws ArgumentException for a name that is not on the current page, which
        // these asserts use to show that a page is gone.
        Assert.Throws<System.ArgumentException>(() => Host.Find("MusicVolume"));
        Do("click Settings");
        Assert.Throws<System.ArgumentException>(() => Host.Find("AddPlayer"));
        Assert.NotNull(Get<Slider>("MusicVolume"));
        Do("click Back");
        Assert.NotNull(Host.Find("AddPlayer"));
        Assert.Throws<System.ArgumentException>(() => Host.Find("Back"));
    }

    [Fact]
    public void MusicVolumeFollowsTheSliderAndIsRestored()
    {
        AudioSource music = Get<AudioSource>("Music");
        // Icon steps seen here: 0 gives muted, 0.3 low, 0.6 middle and 0.9 high.
        Do("click Settings", "slide MusicVolume 0.3");
        Assert.Equal(0.3f, music.volume);
        Assert.Equal("volume low", Get<Image>("MusicVolumeIcon").sprite.name);
        Do("slide MusicVolume 0.9");
        Assert.Equal("volume high", Get<Image>("MusicVolumeIcon").sprite.name);
        Do("slide MusicVolume 0");
        Assert.Equal("muted", Get<Image>("MusicVolumeIcon").sprite.name);
        Do("slide MusicVolume 0.6");
        // 0.6 is written to MusicVolume.dat. After Host.Start it is read back into both the slider
        // and the Music source.
        Assert.Contains("0.6", File.ReadAllText(Path.Combine(saves, "MusicVolume.dat")));

        Host.Start();
        Do("click Settings");
        Assert.Equal(0.6f, Get<Slider>("MusicVolume").value);
        Assert.Equal(0.6f, Get<AudioSource>("Music").volume);
        Assert.Equal("volume middle", Get<Image>("MusicVolumeIcon").sprite.name);
    }

    [Fact]
    public void MuteSilencesBothSlidersAndRestoresThem()
    {
        // Mute zeroes both sliders, and a second Mute restores 0.8 and 0.4. In a game, the M key
        // toggles music the same way.
        Do("click Settings", "slide MusicVolume 0.8", "slide DiceVolume 0.4", "click Mute");
        Assert.Equal((0f, 0f), (Get<Slider>("MusicVolume").value, Get<Slider>("DiceVolume").value));
        Assert.Equal(0f, Get<AudioSource>("Music").volume);
        Do("click Mute");
        Assert.Equal((0.8f, 0.4f), (Get<Slider>("MusicVolume").value, Get<Slider>("DiceVolume").value));

        Do("click Back");
        StartGame("Classic", ("Ann", true));
        Do("key M");
        Assert.Equal(0f, Get<AudioSource>("Music").volume);
        Do("key M");
        Assert.Equal(0.8f, Get<AudioSource>("Music").volume);
    }

    [Fact]
    public void RulesPageFiveLinesAtATime()
    {
        // The menu pages classic rules five lines at a time, each ending in \n.
        string[] lines = File.ReadAllLines("Assets/Rules/classic.txt");
        Do("click Rules");
        Assert.Equal(string.Join("\n", lines.Take(5)) + "\n", Get<Text>("RulesText").text);
        Do("click MoreRules");
        Assert.Equal(string.Join("\n", lines.Skip(5).Take(5)) + "\n", Get<Text>("RulesText").text);
    }

    [Fact]
    public void ResetDeletesOnlyThatModesHighScores()
    {
        // Contents of "{}" are enough for the files to exist. Reset Classic removes classic.dat
        // and leaves reverse.dat.
        File.WriteAllText(Path.Combine(saves, "classic.dat"), "{}");
        File.WriteAllText(Path.Combine(saves, "reverse.dat"), "{}");
        Do("click Settings", "click ResetClassic");
        Assert.False(File.Exists(Path.Combine(saves, "classic.dat")));
        Assert.True(File.Exists(Path.Combine(saves, "reverse.dat")));
    }

    [Fact]
    public void EscClickSoundTitleAndQuit()
    {
        // Each Esc press toggles full screen.
        Do("key Esc");
        Assert.True(Screen.fullScreen);
        Do("key Esc");
        Assert.False(Screen.fullScreen);

        Assert.False(Get<AudioSource>("Click").isPlaying);
        // Click must be silent until Rules is clicked, and playing afterwards.
        Do("click Rules");
        Assert.True(Get<AudioSource>("Click").isPlaying);

        Do("wait 120");
        // After 120 frames all five title letters have changed from white, and the title die shows
        // a basic face.
        Assert.All(Enumerable.Range(1, 5), i => Assert.NotEqual(Color.white, Get<Image>("Letter" + i).color));
        Assert.StartsWith("basic ", Get<Image>("TitleDie").sprite.name);

        Assert.False(Application.quitCalled);
        // Quit goes through Application.Quit, whose call the stub records in quitCalled.
        Do("click Quit");
        Assert.True(Application.quitCalled);
    }
}

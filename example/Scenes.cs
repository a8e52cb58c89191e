/*
 * Builds the menu and psycho scenes in code when the scene manager runs the matching builder. Each
 * builder creates GameObjects, adds the game's components and fills their fields with one another,
 * with an inactive "Prefabs" root holding the templates that the scripts copy. Static fields keep
 * the placeholder materials and face sprites, and Art and Data cache sprites and text files by
 * name, so every build gets the same instances. The click sound is static state too: Sounds sets
 * it and Press hands it to every button made afterwards, so a builder must call Sounds before its
 * first Press.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// The two scenes, built in code from the project's components and wired as their fields say.
// Art is a blank placeholder that only has a name; materials, sprites and texts are shared by both.
public static class Scenes
{
    /// <summary>
    /// This order is shared by materials, faces, the values fields and the die dropdown, so index i
    /// means the same look everywhere; 0 is basic, the default.
    /// </summary>
    static readonly string[] looks = { "basic", "hearts", "stars", "trees", "colors", "numbers", "numerals", "donuts", "wood" };
    static readonly List<Material> materials = looks.Select(look => new Material { name = look }).ToList();
    /// <summary>
    /// faces[i] holds six sprites named after the look and the face number: faces[1][2] is "hearts
    /// 3".
    /// </summary>
    static readonly List<Sprite>[] faces = looks.Select(look => Enumerable.Range(1, 6).Select(n => new Sprite { name = look + " " + n }).ToList()).ToArray();
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();
    static AudioSource click;

    static Sprite Art(string name)
    {
        // The first request for a name makes the sprite; later requests, from either scene, get
        // the same object.
        if (!sprites.ContainsKey(name))
            sprites[name] = new Sprite { name = name };
        return sprites[name];
    }

    static TextAsset Data(string path)
    {
        // Each path is read from disk once, relative to the working directory; a missing file
        // throws while the scene is being built.
        if (!texts.ContainsKey(path))
            texts[path] = new TextAsset(File.ReadAllText(path));
        return texts[path];
    }

    static GameObject Make(string name, Transform parent)
    {
        // Every object gets a RectTransform. A null parent makes a root, which a later scene load
        // removes unless it is kept.
        var made = new GameObject(name, typeof(RectTransform));
        made.transform.SetParent(parent);
        return made;
    }

    static T Add<T>(string name, Transform parent) where T : Component => Make(name, parent).AddComponent<T>();

    static Button Press(string name, Transform parent)
    {
        var button = Add<Button>(name, parent);
        // Takes the click source as it stands at this call, which is why Sounds has to run first.
        button.gameObject.AddComponent<onButtonDown>().selected = click;
        return button;
    }

    static Text Label(string name, Transform parent, string text)
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static TextMeshProUGUI Tmp(string name, Transform parent, string text = "")
    {
        var label = Add<TextMeshProUGUI>(name, parent);
        label.text = text;
        return label;
    }

    static values Looks()
    {
        // A root object holding the nine materials and nine face lists in looks order; chosen
        // starts on the basic faces.
        var v = Add<values>("Values", null);
        (v.mbasic, v.mhearts, v.mstars, v.mtrees, v.mcolors, v.mnumbers, v.mnumerals, v.mdonuts, v.mwood) =
            (materials[0], materials[1], materials[2], materials[3], materials[4], materials[5], materials[6], materials[7], materials[8]);
        (v.basic, v.hearts, v.stars, v.trees, v.colors, v.numbers, v.numerals, v.donuts, v.woods) =
            (faces[0], faces[1], faces[2], faces[3], faces[4], faces[5], faces[6], faces[7], faces[8]);
        v.chosen = v.basic;
        return v;
    }

    // The music source and click sound of a scene; the click follows the saved dice volume.
    static AudioSource Sounds()
    {
        // Both are scene roots. click is replaced on each build, so it points at the newest
        // scene's source.
        var music = Add<AudioSource>("Music", null);
        click = Add<AudioSource>("Click", null);
        click.gameObject.AddComponent<prefabVolumizer>().sound = click;
        return music;
    }

    static Slider Volume(string name, string volumeType, Transform parent, AudioSource music)
    {
        var slider = Add<Slider>(name, parent);
        // Both volume sliders start at the middle, 0.5.
        slider.value = 0.5f;
        var saver = slider.gameObject.AddComponent<volumeSaver>();
        (saver.vol, saver.volumeType) = (slider, volumeType);
        // Only the music slider gets a source to adjust; the dice slider passes null and gets no
        // adjustVolume.
        if (music != null)
        {
            var adjust = slider.gameObject.AddComponent<adjustVolume>();
            (adjust.volValue, adjust.music) = (slider, music);
        }
        var icon = slider.gameObject.AddComponent<changingSlider>();
        (icon.mainObject, icon.imageToChange, icon.muttedResult) = (slider, Add<Image>(name + "Icon", slider.transform), Art("muted"));
        icon.options = new List<Sprite> { Art("volume low"), Art("volume middle"), Art("volume high") };
        return slider;
    }

    static Dropdown Choice(string name, Transform parent, IEnumerable<Dropdown.OptionData> options)
    {
        var choice = Add<Dropdown>(name, parent);
        choice.options.AddRange(options);
        // The caption is set before RefreshShownValue so that the refresh has a text to write the
        // chosen option into.
        choice.captionText = Label("Label", choice.transform, "");
        Add<Image>("Arrow", choice.transform).sprite = Art("arrow");
        choice.RefreshShownValue();
        return choice;
    }

    public static void Menu()
    {
        var players = Add<playerList>("PlayerList", null);
        // Tagged so that FindGameObjectsWithTag("player list") returns it.
        players.gameObject.tag = "player list";
        AudioSource music = Sounds();
        Add<mainMenuinputControls>("Input", null);
        values v = Looks();

        GameObject prefabs = Make("Prefabs", null);
        // The inactive root keeps the template row from running or showing. The row itself stays
        // activeSelf, so a copy placed under an active parent is active.
        prefabs.SetActive(false);
        var row = Add<playerInfo>("Player", prefabs.transform);
        row.deleteThis = Press("Delete", row.transform);
        row.inputtedName = Add<InputField>("Name", row.transform);
        row.inputtedName.gameObject.AddComponent<Image>();
        row.inputtedName.placeholder = Label("Placeholder", row.inputtedName.transform, "Enter a name");
        // Index 0 is Human and 1 is Computer.
        row.comphu = Choice("Type", row.transform, new[] { "Human", "Computer" }.Select(t => new Dropdown.OptionData(t, null)));
        // Indexes 0 to 8 follow looks, each with the look's first face as its image, and index 9
        // is Random.
        row.dieChoice = Choice("Die", row.transform, looks.Select((look, i) => new Dropdown.OptionData(look, faces[i][0]))
            .Append(new Dropdown.OptionData("Random", Art("random"))));
        // A copy, so the row does not hold the static list object itself.
        row.options = materials.ToList();
        row.selected = click;
        // Wired to the names file, the row's own Generate button and the row's name field.
        var names = row.gameObject.AddComponent<genname>();
        (names.file, names.genne, names.nameSpace) = (Data("Assets/names.txt"), Press("Generate", row.transform), row.inputtedName);

        Transform canvas = Make("Canvas", null).transform;
        var title = Add<colorChanging>("Title", canvas);
        // Five letter images, Letter1 to Letter5, get sprites "title 1" to "title 5"; content[i -
        // 1] is the one just added.
        for (int i = 1; i <= 5; i++)
        {
            title.content.Add(Add<Image>("Letter" + i, title.transform));
            title.content[i - 1].sprite = Art("title " + i);
        }
        title.clicker = Press("TitleDie", canvas);
        title.clicker.gameObject.AddComponent<Image>();
        // The die button on the title takes its sprites from the values object.
        title.clicker.gameObject.AddComponent<randomSprite>().vvv = v;

        Transform main = Make("Main", canvas).transform;
        // The area is its own holder and is given the template row and the player list.
        var area = Add<viewArea>("Players", main);
        (area.holder, area.playerPrefab, area.pp) = (area.gameObject, row, players);
        area.spawnMore = Press("AddPlayer", main);
        (area.classic, area.elimination, area.grandprix, area.reverse) =
            (Press("Classic", main), Press("Elimination", main), Press("GrandPrix", main), Press("Reverse", main));
        // The rules box starts on the "classic" file name.
        var rules = Add<displayRules>("RulesBox", main);
        (rules.filename, rules.display, rules.nextButt) = ("classic", Press("Rules", main), Press("MoreRules", main));
        rules.rules = Label("RulesText", main, "");
        Button settingsButton = Press("Settings", main);
        Button quit = Press("Quit", main);
        quit.gameObject.AddComponent<quittin>().q = quit;

        Transform page = Make("SettingsPage", canvas).transform;
        Button muteButton = Press("Mute", page);
        // The music slider drives the music source; the dice slider, with no source, carries only
        // the saver and the icon.
        var mute = muteButton.gameObject.AddComponent<muteunmute>();
        (mute.musicSlider, mute.diceSlider) = (Volume("MusicVolume", "Music", page, music), Volume("DiceVolume", "dice", page, null));
        muteButton.onClick.AddListener(mute.mutingHandler);
        // One reset button per mode, ResetClassic and ResetReverse, each given its mode name.
        foreach (string mode in new[] { "classic", "reverse" })
        {
            Button resetter = Press(mode == "classic" ? "ResetClassic" : "ResetReverse", page);
            var reset = resetter.gameObject.AddComponent<resetScores>();
            (reset.type, reset.resetter) = (mode, resetter);
        }
        var settings = canvas.gameObject.AddComponent<settingspage>();
        (settings.settingsButton, settings.back) = (settingsButton, Press("Back", page));
        // Main is listed as the non-settings view and SettingsPage as the settings view; both live
        // under the canvas.
        settings.nonSettings.Add(main.gameObject);
        settings.settings.Add(page.gameObject);
    }

    public static void Psycho()
    {
        // The table collider sits at the origin, so under the stub physics a falling die stops
        // with its centre at y 0.5.
        Add<Collider>("Table", null);
        var thrower = Add<throwDice>("Thrower", null);
        values v = Looks();
        AudioSource music = Sounds();
        // A root holding the roll sounds. Because these sources sit outside the template, every
        // copied die refers to the same ones.
        Transform sounds = Make("DiceSounds", null).transform;

        GameObject prefabs = Make("Prefabs", null);
        // Inactive, so the template die neither falls nor runs its scripts.
        prefabs.SetActive(false);
        var die = Add<Dice>("Die", prefabs.transform);
        // Copies keep the tag, so FindGameObjectsWithTag("piece") returns every live die.
        die.gameObject.tag = "piece";
        die.gameObject.AddComponent<Rigidbody>();
        // Every die starts with the basic material.
        die.gameObject.AddComponent<MeshRenderer>().material = materials[0];
        var sound = die.gameObject.AddComponent<collisionSound>();
        // One source per look, in looks order, named "Roll basic" to "Roll wood".
        foreach (string look in looks)
            sound.colSound.Add(Add<AudioSource>("Roll " + look, sounds));
        // Opposite faces add up to seven.
        Vector3[] places = { new Vector3(0, 1, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 0, -1), new Vector3(-1, 0, 0), new Vector3(0, -1, 0) };
        var markers = new dieValue[6];
        // Face1 to Face6 sit half a unit from the centre: Face1 at +y and Face6 at −y, Face2 and
        // Face5 on x, Face3 and Face4 on z. markers[i].value is i + 1.
        for (int i = 0; i < 6; i++)
        {
            markers[i] = Add<dieValue>("Face" + (i + 1), die.transform);
            markers[i].value = i + 1;
            markers[i].transform.localPosition = places[i] * 0.5f;
        }
        (die.f1, die.f2, die.f3, die.f4, die.f5, die.f6) = (markers[0], markers[1], markers[2], markers[3], markers[4], markers[5]);
        // The thrower is given the inactive template, not a live die.
        thrower.dice = die.gameObject;
        // The score row template has a name text and a score text.
        var row = Add<scoreBoard>("ScoreRow", prefabs.transform);
        (row.pName, row.score) = (Tmp("PlayerName", row.transform), Tmp("Score", row.transform));

        Transform canvas = Make("Canvas", null).transform;
        var targets = new displayedDice[4];
        // Four target displays, Target1 to Target4, each with Face, Down and Up buttons. Only Face
        // gets an image, and all four share the values object.
        for (int i = 0; i < 4; i++)
        {
            targets[i] = Add<displayedDice>("Target" + (i + 1), canvas);
            (targets[i].face, targets[i].decrease, targets[i].increase, targets[i].vvv) =
                (Press("Face", targets[i].transform), Press("Down", targets[i].transform), Press("Up", targets[i].transform), v);
            targets[i].face.gameObject.AddComponent<Image>();
        }
        Button roll = Press("Roll", canvas), random = Press("Random", canvas);
        random.gameObject.AddComponent<Image>();
        // The Random button shows sprites from the values object.
        random.gameObject.AddComponent<randomSprite>().vvv = v;
        TextMeshProUGUI rollsLeft = Tmp("RollsLeft", canvas), turn = Tmp("Turn", canvas), result = Tmp("Result", canvas);
        Button next = Press("NextPlayer", canvas), results = Press("Results", canvas), resultsQuit = Press("ResultsQuit", canvas);
        // The results panel holds the board, which the game gets together with the score row
        // template.
        GameObject panel = Make("ResultsPanel", canvas);
        GameObject board = Make("Board", panel.transform);
        Button again = Press("PlayAgain", panel.transform), nextRound = Press("NextRound", panel.transform);

        // The pause component is added to this text object.
        TextMeshProUGUI pauseText = Tmp("Pause", canvas, "Paused");
        Button resume = Press("Resume", canvas), newGame = Press("NewGame", canvas), rules = Press("PauseRules", canvas);
        Button quitToMenu = Press("QuitToMenu", canvas), back = Press("BackToPause", canvas);
        Button nextRules = Press("NextRules", canvas), previousRules = Press("PreviousRules", canvas);
        TextMeshProUGUI rulesText = Tmp("RulesText", canvas);
        var mute = Add<muteunmute>("Mute", canvas);
        (mute.musicSlider, mute.diceSlider) = (Volume("MusicVolume", "Music", canvas, music), Volume("DiceVolume", "dice", canvas, null));

        // The game gets the thrower, its buttons and texts, the targets in order, the results
        // panel and board, and the values object.
        var game = Add<psychoDice>("Game", null);
        (game.diceValues, game.roll, game.nextPlayerButton, game.newGameButton, game.resultnewGameButton) = (thrower, roll, next, newGame, again);
        (game.quitButton, game.resultsbutton, game.randomButton, game.nextRoundButton) = (resultsQuit, results, random, nextRound);
        (game.die1Display, game.die2Display, game.die3Display, game.die4Display) = (targets[0], targets[1], targets[2], targets[3]);
        (game.roundsLeft, game.results, game.turnText, game.pause) = (rollsLeft, result, turn, pauseText);
        (game.scroller, game.resultHolder, game.resultPrefab, game.faces) = (panel, board, row, v);

        // The pause menu shares the roll, new game and results-quit buttons with the game, takes
        // its sliders from the mute component, and reads the four rules files through the Data
        // cache.
        var menu = pauseText.gameObject.AddComponent<pause>();
        (menu.resume, menu.roll, menu.rules, menu.rquit, menu.back, menu.newGame, menu.resultsquit) = (resume, roll, rules, quitToMenu, back, newGame, resultsQuit);
        (menu.nextButt, menu.unDisplayRules, menu.mus, menu.sfx, menu.music) = (nextRules, previousRules, mute.musicSlider, mute.diceSlider, mute);
        (menu.rulesToDisplay, menu.roundsRemaining, menu.whosturn) = (rulesText, rollsLeft, turn);
        (menu.clas, menu.elim, menu.grand, menu.rev) =
            (Data("Assets/Rules/classic.txt"), Data("Assets/Rules/elimination.txt"), Data("Assets/Rules/grand prix.txt"), Data("Assets/Rules/reverse.txt"));
    }
}

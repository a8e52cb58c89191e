/*
 * Plays whole games from the menu through the Session base class and checks what the game scene
 * shows and keeps: target dice, roll counts, computer turns, the result board of each mode,
 * high-score files, the pause menu and sound volumes. Most tests start a game with a mode and a
 * list of (name, human) pairs. They then script roll, next-player and wait steps until a button
 * appears, and compare the visible text with values worked out again from playerList's names and
 * scores. A score of Mathf.Infinity marks a player whose rolls ran out. The tests expect it shown
 * as "N/A", as Redo, as Eliminated, or as zero in Reverse. Tests that call Host.Start again play a
 * second game inside the same test, reading the same saves folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Session
{
    /// <summary>
    /// Expression-bodied, so each use asks One again and follows whichever scene is current rather
    /// than keeping an old object.
    /// </summary>
    static psychoDice Game => One<psychoDice>();
    static playerList Players => One<playerList>();
    /// <summary>
    /// Three players who are all non-human, so the game plays every turn itself and the tests only
    /// wait or move on.
    /// </summary>
    static readonly (string, bool)[] computers = { ("Ann", false), ("Bob", false), ("Cid", false) };

    /// <summary>
    /// Uses activeInHierarchy, so a component whose own object is active still counts as hidden
    /// when a parent is inactive.
    /// </summary>
    static bool Shown(Component c) => c.gameObject.activeInHierarchy;

    // Rolls for the humans and moves on until the results button shows.
    static void PlayTurns()
    {
        // The frame cap stops a stuck game from hanging the test. After 100000 passes the loop
        // ends, and the caller's asserts then check whatever state was reached.
        for (int frames = 0; frames < 100000 && !Shown(Game.resultsbutton); frames++)
        {
            // Moving on to the next player is tried before rolling, so a finished human turn hands
            // over instead of waiting.
            if (Shown(Game.nextPlayerButton) && Game.nextPlayerButton.interactable)
                Do("click NextPlayer");
            else
                Do(Shown(Game.roll) && Game.roll.interactable ? "click Roll" : "wait 1");
        }
    }

    /// <summary>
    /// Reads each child of resultHolder in order as a (pName, score) text pair. In the result
    /// screens below, row 0 is the header.
    /// </summary>
    static List<(string name, string score)> Board()
    {
        Transform board = Game.resultHolder.transform;
        return Enumerable.Range(0, board.childCount).Select(i => board.GetChild(i).GetComponent<scoreBoard>())
            .Select(row => (row.pName.text, row.score.text)).ToList();
    }

    /// <summary>
    /// Matches how the board prints a score: Infinity, a failed turn, becomes "N/A", and any other
    /// value uses float.ToString, so 3 shows as "3".
    /// </summary>
    static string Shows(float score) => score == Mathf.Infinity ? "N/A" : score.ToString();

    [Fact]
    public void TargetsWrapAndLockOnceRolled()
    {
        StartGame("Classic", ("Ann", true));
        // Targets start at 1. One Up gives 2 with the "basic 2" face, two Downs from 2 give 6
        // because 1 wraps down to 6, and Up from 6 wraps back to 1.
        Do("click Up");
        Assert.Equal((2, "basic 2"), (Game.die1Display.value, Get<Image>("Face").sprite.name));
        Do("click Down", "click Down");
        Assert.Equal(6, Game.die1Display.value);
        Do("click Up");
        Assert.Equal(1, Game.die1Display.value);
        Do("click Random");
        Assert.All(new[] { Game.die1Display, Game.die2Display, Game.die3Display, Game.die4Display }, d => Assert.InRange(d.value, 1, 6));

        // Once rolled, the second die's target is fixed: Up#2 leaves it unchanged and Down#2 is no
        // longer interactable.
        int before = Game.die2Display.value;
        Do("click Roll", "click Up#2");
        Assert.Equal(before, Game.die2Display.value);
        Assert.False(Get<Button>("Down#2").interactable);
    }

    [Fact]
    public void HumanTurnRollsUntilAllMatchOrRollsRunOut()
    {
        StartGame("Classic", ("Ann", true));
        // These are the targets the Down presses below reach from 1: one Down gives 6, two give 5,
        // and the fourth die keeps 1.
        int[] targets = { 6, 6, 5, 1 };
        Do("click Down", "click Down#2", "click Down#3", "click Down#3");
        int rolls = 0;
        while (!Shown(Game.results))
        {
            // While rolling is not allowed, the test only waits a frame, so each loop pass that
            // rolls starts from a clickable button.
            if (!Game.roll.interactable)
            {
                Do("wait 1");
                continue;
            }
            // Takes N from the end of "Rolls remaining: N". Each roll must lower it by exactly one
            // while the scene keeps four Dice objects.
            int left = int.Parse(Game.roundsLeft.text.Split(' ').Last());
            Do("click Roll");
            rolls++;
            Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<Dice>().Length);
            Assert.Equal("Rolls remaining: " + (left - 1), Game.roundsLeft.text);
        }
        // Each kept die must equal a target that has not been used yet. Removing it from the list
        // makes the two 6s count once each.
        Dice[] kept = UnityEngine.Object.FindObjectsOfType<Dice>().Where(d => d.keep).ToArray();
        List<int> unmatched = targets.ToList();
        Assert.All(kept, d => Assert.True(unmatched.Remove(d.value)));
        // All four kept means success, scored as the number of rolls. Otherwise the score is
        // Infinity and no rolls remain.
        if (kept.Length == 4)
            Assert.Equal(("You Completed in " + rolls + " rounds", (float)rolls), (Game.results.text, Players.scores[0]));
        else
            Assert.Equal(("You failed to complete", "Rolls remaining: 0", Mathf.Infinity), (Game.results.text, Game.roundsLeft.text, Players.scores[0]));
    }

    [Fact]
    public void ComputersPlayOnTheirOwnAndTheResultsButtonFollowsTheLast()
    {
        StartGame("Classic", ("Ann", true), ("Bob", false), ("Cid", false));
        // Plays Ann's human turn until Next Player shows. Results must still be hidden then,
        // because Bob and Cid have not played.
        while (!Shown(Game.nextPlayerButton))
            Do(Game.roll.interactable ? "click Roll" : "wait 1");
        Assert.False(Shown(Game.resultsbutton));
        Do("click NextPlayer", "wait 1");
        Assert.Equal("Bob's turn", Game.turnText.text);
        var turns = new HashSet<string>();
        // From Bob on nobody is human, so Next Player must never be clickable. The set of turn
        // labels proves that both computers had a turn.
        for (int frames = 0; frames < 50000 && !Shown(Game.resultsbutton); frames++)
        {
            Do("wait 1");
            turns.Add(Game.turnText.text);
            Assert.False(Shown(Game.nextPlayerButton) && Game.nextPlayerButton.interactable);
        }
        Assert.Equal(new[] { "Bob's turn", "Cid's turn" }, turns.OrderBy(t => t));
        Assert.True(Shown(Game.resultsbutton));
        // Once Results shows, no player's score may still be -1.
        Assert.DoesNotContain(-1f, Players.scores);
    }

    [Fact]
    public void ClassicRanksFewestRollsFirstAndReverseMostWithFailureAsZero()
    {
        foreach (string mode in new[] { "Classic", "Reverse" })
        {
            Host.Start();
            StartGame(mode, computers);
            PlayTurns();
            // Scores are taken before Results is clicked, keyed by name, so each board row can be
            // checked against the player's own score.
            Dictionary<string, float> scores = Players.names.Zip(Players.scores).ToDictionary(p => p.First, p => p.Second);
            Do("click Results");
            List<(string name, string score)> board = Board();
            Assert.Equal(("Player", "Score"), board[0]);
            Assert.Equal(4, board.Count);
            float? last = null;
            int place = 0;
            // Rows read "place. name". Equal scores share a place and the next different score
            // takes the next place, so 3, 3, 5 show as 1., 1., 2. Classic orders scores upward;
            // Reverse orders them downward and counts a failure as 0.
            foreach ((string name, string score) in board.Skip(1))
            {
                float value = scores[name.Split(". ")[1]];
                if (mode == "Reverse" && value == Mathf.Infinity)
                    value = 0;
                if (value != last)
                    place++;
                Assert.Equal(place + ". ", name.Substring(0, 3));
                Assert.Equal(Shows(value), score);
                Assert.True(last == null || (mode == "Classic" ? value >= last : value <= last));
                last = value;
            }
            Assert.True(Shown(Game.scroller.transform));
        }
    }

    [Fact]
    public void EliminationDropsWhoFailedUntilOneWinsAndNewGameRestoresTheRoster()
    {
        StartGame("Elimination", computers);
        // Runs at most 20 rounds and leaves early once a single winner remains.
        for (int round = 0; round < 20; round++)
        {
            PlayTurns();
            List<string> names = Players.names.ToList();
            List<float> scores = Players.scores.ToList();
            // Counts the players who finished their turn, since Infinity marks a failure.
            int passed = scores.Count(s => s != Mathf.Infinity);
            Do("click Results");
            string word = passed > 1 ? "Passed" : "Winner!!!";
            // If nobody passed, every row reads Redo and the roster stays. Otherwise failed
            // players show as Eliminated with N/A, and the rest show Passed, or Winner!!! when
            // only one passed.
            List<(string, string)> expected = names.Zip(scores, (n, s) => passed == 0 ? (n, "Redo") : s == Mathf.Infinity ? ("Eliminated", "N/A") : (n, word)).ToList();
            Assert.Equal(expected.Prepend(("Player", "Result")), Board());
            // playerList keeps only those who passed, or everyone when all of them failed.
            Assert.Equal(passed == 0 ? names : names.Where((n, i) => scores[i] != Mathf.Infinity), Players.names);
            // Another round is offered unless exactly one player passed.
            Assert.Equal(passed != 1, Shown(Game.nextRoundButton));
            if (passed == 1)
                break;
            Do("click NextRound", "wait 1");
            Assert.Empty(Board());
        }
        Assert.Single(Players.names);
        // Play Again must bring back all three original names and give the first turn to Ann.
        Do("click PlayAgain", "wait 1");
        Assert.Equal(new[] { "Ann", "Bob", "Cid" }, Players.names);
        Assert.Equal("Ann's turn", Game.turnText.text);
    }

    [Fact]
    public void GrandPrixAddsPlacePointsOverFourRoundsAndPlayAgainStartsAfresh()
    {
        StartGame("GrandPrix", computers);
        // Two full series, so the second checks that Play Again resets every total to zero.
        for (int game = 0; game < 2; game++)
        {
            var totals = new Dictionary<string, int> { ["Ann"] = 0, ["Bob"] = 0, ["Cid"] = 0 };
            for (int round = 1; round <= 4; round++)
            {
                PlayTurns();
                // Places count up from the lowest score, with ties sharing a place, and place p
                // earns (3 - p + 1) * 3. Scores 2, 2, 4 give 9, 9 and 6.
                List<(string name, float score)> ranked = Players.names.Zip(Players.scores).OrderBy(p => p.Second).ToList();
                var bonus = new Dictionary<string, int>();
                for (int i = 0, place = 1; i < 3; i++)
                {
                    if (i > 0 && ranked[i].score != ranked[i - 1].score)
                        place++;
                    bonus[ranked[i].name] = (3 - place + 1) * 3;
                    totals[ranked[i].name] += bonus[ranked[i].name];
                }
                Do("click Results");
                List<(string name, string score)> board = Board();
                Assert.Equal(("Player", "Bonus Total"), board[0]);
                int? last = null;
                int shownPlace = 0;
                foreach ((string name, string score) in board.Skip(1))
                {
                    string player = name.Split(". ")[1];
                    if (totals[player] != last)
                        shownPlace++;
                    // Rows are ranked by running total, highest first. Each shows
                    // "(+bonus)\ttotal", and equal totals share a place.
                    Assert.Equal((shownPlace + ". " + player, "(+" + bonus[player] + ")\t" + totals[player]), (name, score));
                    last = totals[player];
                }
                Assert.Equal(totals.Values.OrderByDescending(t => t), board.Skip(1).Select(r => int.Parse(r.score.Split('\t')[1])));
                // gpScoreTotal holds the same totals but not in board order, so both sides are
                // sorted before comparing.
                Assert.Equal(totals.Values.OrderBy(t => t), Players.gpScoreTotal.OrderBy(t => t));
                Assert.Equal(new[] { "Ann", "Bob", "Cid" }, Players.names);
                // Rounds 1 to 3 offer Next Round, and round 4 ends the series with Play Again.
                Assert.Equal(round < 4, Shown(Game.nextRoundButton));
                Do(round < 4 ? "click NextRound" : "click PlayAgain", "wait 1");
            }
        }
    }

    [Fact]
    public void OnePlayerAddsToTheModesTopTenHighScores()
    {
        string file = Path.Combine(saves, "classic.dat");
        // Seeds classic.dat with ten scores, P2 = 2 up to P11 = 11, in ascending order.
        File.WriteAllText(file, JsonUtility.ToJson(new tempPlayers { names = Enumerable.Range(2, 10).Select(i => "P" + i).ToList(), scores = Enumerable.Range(2, 10).Select(i => (float)i).ToList() }));
        StartGame("Classic", ("Ann", false));
        PlayTurns();
        float ann = Players.scores[0];
        Do("click Results");
        var saved = JsonUtility.FromJson<tempPlayers>(File.ReadAllText(file));
        Assert.Equal(10, saved.names.Count);
        Assert.Equal(saved.scores.OrderBy(s => s), saved.scores);
        // The file stays sorted and holds ten names. Ann is kept only when her score is below 11,
        // the worst one seeded.
        Assert.Equal(ann < 11, saved.names.Contains("Ann"));
        Assert.Equal(("HighScores:", ""), Board()[0]);
        Assert.Equal(saved.names, Board().Skip(1).Select(r => r.name.Split(". ")[1]));

        Host.Start();
        StartGame("Reverse", ("Ann", false));
        PlayTurns();
        float rolls = Players.scores[0];
        Do("click Results");
        // With no earlier Reverse scores, the file holds only Ann, and a failed turn is saved as
        // 0.
        saved = JsonUtility.FromJson<tempPlayers>(File.ReadAllText(Path.Combine(saves, "reverse.dat")));
        Assert.Equal(new[] { "Ann" }, saved.names);
        Assert.Equal(new[] { rolls == Mathf.Infinity ? 0 : rolls }, saved.scores);
    }

    [Fact]
    public void PauseShowsItsMenuPagesTheRulesAndQuitsToTheMenu()
    {
        StartGame("Elimination", ("Ann", true), ("Bob", true));
        string[] lines = File.ReadAllLines("Assets/Rules/elimination.txt");
        Do("key P");
        // Pausing must bring up all six pause controls and hide Roll. Pause's font size is 36
        // while paused and 0 after Resume.
        Assert.All(new[] { "Resume", "NewGame", "PauseRules", "QuitToMenu", "MusicVolume", "DiceVolume" }, name => Host.Find(name));
        Assert.False(Shown(Game.roll));
        Assert.Equal(36, Get<TMPro.TextMeshProUGUI>("Pause").fontSize);

        Do("click PauseRules");
        // Pause rules show seven lines per page, each ending in \n; the second page holds the rest
        // of the file. The first page has no Previous button and the last has no Next.
        Assert.Equal(string.Join("\n", lines.Take(7)) + "\n", Get<TMPro.TextMeshProUGUI>("RulesText").text);
        Assert.Throws<System.ArgumentException>(() => Host.Find("PreviousRules"));
        Do("click NextRules");
        Assert.Equal(string.Join("\n", lines.Skip(7)) + "\n", Get<TMPro.TextMeshProUGUI>("RulesText").text);
        Assert.Throws<System.ArgumentException>(() => Host.Find("NextRules"));
        Do("click PreviousRules");
        Assert.Equal(string.Join("\n", lines.Take(7)) + "\n", Get<TMPro.TextMeshProUGUI>("RulesText").text);
        Do("click BackToPause");
        Assert.NotNull(Host.Find("Resume"));
        Do("click Resume");
        Assert.True(Shown(Game.roll));
        Assert.Equal(0, Get<TMPro.TextMeshProUGUI>("Pause").fontSize);

        // Esc switches to full screen during play as well as in the menu.
        Do("key Esc");
        Assert.True(Screen.fullScreen);
        // Quitting to the menu must leave playerList with no names.
        Do("key P", "click QuitToMenu", "wait 3");
        Assert.NotNull(Host.Find("AddPlayer"));
        Assert.Empty(One<playerList>().names);
    }

    [Fact]
    public void DiceVolumeReachesTheClickAndTheDiceCollisionSounds()
    {
        // A dice volume of 0.05 sets the Click source to exactly that.
        Do("click Settings", "slide DiceVolume 0.05", "wait 1");
        Assert.Equal(0.05f, Get<AudioSource>("Click").volume);
        Do("click Back");
        StartGame("Classic", ("Ann", true));
        // After 150 frames the landing sound is playing at a volume between 0.5 and 0.6. With dice
        // volume 0, both it and Click end at 0.
        AudioSource landing = Get<AudioSource>("Roll basic");
        Do("click Roll", "wait 150");
        Assert.True(landing.isPlaying);
        Assert.InRange(landing.volume, 0.5f, 0.6f);

        Do("key P", "slide DiceVolume 0", "key P", "click Roll", "wait 150");
        Assert.Equal(0f, Get<AudioSource>("Click").volume);
        Assert.Equal(0f, landing.volume);
    }
}

/*
 * Runs a turn-based dice game in which each player has four target faces and rolls dice until
 * every target is matched, with three rolls allowed after each match. The targets come from the
 * four die displays, or from selectDice at random. Each frame, Update reads the targets and calls
 * check to pin any rolled die that matches an open target. It also drives computer players by
 * rolling for them or by advancing after a short wait. A finished turn writes the number of rolls
 * used, or infinity on failure, into the shared playerList scores. After the last player, finish
 * builds the scoreboard for players.mode; classic and reverse with a single player instead merge
 * that score into a high-score file kept for each mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.IO;

public class psychoDice : MonoBehaviour
{
    /// <summary>
    /// Source of the physical dice: rolled holds the dice in play, and toss starts a roll. Update
    /// acts on a result only after allValued returns true.
    /// </summary>
    public throwDice diceValues;
    /// <summary>
    /// Rolls left before the turn fails. throwDice lowers it and each new match in check puts it
    /// back to 3, so a player gets three tries for each target, not three for the whole turn.
    /// </summary>
    private int rollsLeft = 3;
    public Button roll;
    public Button nextPlayerButton;
    public Button newGameButton;
    public Button resultnewGameButton;
    public Button quitButton;
    public Button resultsbutton;
    public Button randomButton;
    public Button mainMenuButton;
    public Button nextRoundButton;
    /// <summary>
    /// The four target faces that rolled dice must match. Update copies each display's value into
    /// value1..value4 every frame.
    /// </summary>
    public displayedDice die1Display;
    public displayedDice die2Display;
    public displayedDice die3Display;
    public displayedDice die4Display;
    private int value1;
    private int value2;
    private int value3;
    private int value4;
    
    /// <summary>
    /// Number of dice still to throw, passed to toss. It starts at 4 in newGame and drops by one
    /// for each match in check.
    /// </summary>
    private int remaining;
    /// <summary>
    /// Rolls used this turn; matches never reset it. It becomes the turn's score, and while it is 0
    /// Update knows a computer player has not rolled yet.
    /// </summary>
    private int roundsRolled;
    /// <summary>
    /// One flag for each target. Once a flag is set, check skips that target, so it is matched at
    /// most once per turn.
    /// </summary>
    private bool matched1;
    private bool matched2;
    private bool matched3;
    private bool matched4;

    public TextMeshProUGUI roundsLeft;
    public TextMeshProUGUI results;
    public TextMeshProUGUI turnText;
    public TextMeshProUGUI pause;
    /// <summary>
    /// Index into players. It equals Count() right after the last turn and Count()+1 once Update
    /// has shown the results button, which stops all further turn handling.
    /// </summary>
    public int currPlayer;

    /// <summary>
    /// Shared roster found in the scene at Start. names, humanity, scores, diceLook, soundChoice
    /// and gpScoreTotal are all read by the same player index.
    /// </summary>
    private playerList players;
    public GameObject scroller;
    public GameObject resultHolder;
    public scoreBoard resultPrefab;
    /// <summary>
    /// Frame counter that keeps a computer player's result on screen for about 100 frames before
    /// Update starts the next turn.
    /// </summary>
    private int waiting;
    /// <summary>
    /// Grand prix round counter. It starts at 1, and grandPrix offers a next round only while it is
    /// below 4 on entry, so a grand prix runs four rounds.
    /// </summary>
    private int matchSet;
    /// <summary>
    /// Copy of the roster taken on the first elimination finish, so completeReset can bring
    /// eliminated players back for a new game.
    /// </summary>
    private playerList initialPlayers;

    /// <summary>
    /// Shared face sprite set. newGame points it at the current player's dice look.
    /// </summary>
    public values faces;

    // Start is called before the first frame update
    void Start()
    {
        initialPlayers = new playerList();
        scroller.SetActive(false);
        // Takes the first playerList found in the scene, so one must exist before this Start runs.
        players = GameObject.FindObjectsOfType<playerList>()[0];   
        currPlayer = 0;
        matchSet = 1;
        roll.onClick.AddListener(() => {
            throwDice();
        });
        // Moves on to the next player and starts a fresh turn; the roster and the scores so far
        // are kept.
        nextPlayerButton.onClick.AddListener(() => {
            currPlayer++;
            newGame();
        });
        // Puts the roster back and clears the grand prix totals, then starts the first player's
        // turn.
        newGameButton.onClick.AddListener(() => {
            currPlayer = 0;
            matchSet = 1;
            completeReset();
            newGame();
        });
        // Keeps the current roster, including eliminations and grand prix totals, and removes the
        // previous scoreboard rows before the next round.
        nextRoundButton.onClick.AddListener(() => {
            currPlayer = 0;
            newGame();
            resetBoard();
        });
        // Same as a new game from the turn screen, plus removal of the scoreboard rows left on the
        // results panel.
        resultnewGameButton.onClick.AddListener(() => {
            currPlayer = 0;
            matchSet = 1;
            completeReset();
            newGame();
            resetBoard();
        });
        resultsbutton.onClick.AddListener(() => {
            pause.gameObject.SetActive(false);
            finish();
        });
        randomButton.onClick.AddListener(() => {
            selectDice();
        });
        // The first player's turn begins at once, without waiting for a click.
        newGame();
    }
    // Update is called once per frame
    void Update()
    {
        // Targets are read again every frame, so changes made through the displays or by
        // selectDice count before check runs.
        value1 = die1Display.value;
        value2 = die2Display.value;
        value3 = die3Display.value;
        value4 = die4Display.value;
        // Past the end of the roster the results are already on offer, so the frame does nothing.
        if(currPlayer > players.Count()){
            //end
            return;
        }
        // One step past the last player: hide Next player, show the results button, and move the
        // index on so this block runs only once.
        if(currPlayer == players.Count()){
            currPlayer++;
            nextPlayerButton.gameObject.SetActive(false);
            resultsbutton.gameObject.SetActive(true);
            return;
        }
        // A computer player gets new random targets on every frame until its first roll.
        if(players.humanity[currPlayer] == false && roundsRolled == 0){
            selectDice();
        }
        check();
        turnText.text = players.names[currPlayer] + "'s turn";
        roundsLeft.text = "Rolls remaining: " + rollsLeft.ToString();

        // While rolls remain and a target is still open, the next roll is offered once the dice
        // have values: human players get the roll button, and computer players roll at once.
        if(rollsLeft > 0){
            //if both arent over, they keep going...
            if(matched1 == false || matched2 == false || matched3 == false || matched4 == false){
                if(diceValues.allValued() == true){
                    if(players.humanity[currPlayer] == true){
                        roll.interactable = true;
                        return;
                    }
                    throwDice();
                    return;
                }
            }
        }

        // Success needs all four targets matched and the dice valued. The score is the number of
        // rolls used: matches on rolls 1, 2, 2 and 4 give 4.
        if((matched1 == true && matched2 == true && matched3 == true && matched4 == true) && diceValues.allValued() == true){
            results.text = "You Completed in " + roundsRolled.ToString() + " rounds";
            players.scores[currPlayer] = roundsRolled;
            results.gameObject.SetActive(true);
            nextPlayerButton.gameObject.SetActive(true);
            quitButton.gameObject.SetActive(true);
            roll.interactable = false;
            // On the last player, the index moves to Count(), so the next Update shows the results
            // button instead of Next player.
            if(currPlayer == players.Count() - 1){
                currPlayer++;
                nextPlayerButton.gameObject.SetActive(false);
                return;
            }
            // Computer players cannot press Next player, so Update holds the result for about 100
            // frames and then starts the next turn itself.
            if(players.humanity[currPlayer] == false){
                nextPlayerButton.interactable = false;
                if(waiting < 100){
                    waiting++;
                    return;
                }
                waiting = 0;
                currPlayer++;
                newGame();
                return;
            }
            nextPlayerButton.interactable = true;
        }else if(diceValues.allValued() == true){
            results.text = "You failed to complete";
            players.scores[currPlayer] = Mathf.Infinity;
            results.gameObject.SetActive(true);
            nextPlayerButton.gameObject.SetActive(true);
            quitButton.gameObject.SetActive(true);
            roll.interactable = false;
            if(currPlayer == players.Count() - 1){
                currPlayer++;
                nextPlayerButton.gameObject.SetActive(false);
                return;
            }
            if(players.humanity[currPlayer] == false){
                nextPlayerButton.interactable = false;
                if(waiting < 100){
                    waiting++;
                    return;
                }
                waiting = 0;
                currPlayer++;
                newGame();
                return;
            }
            nextPlayerButton.interactable = true;
        }

        

    }
    /// <summary>
    /// Resets the turn for currPlayer: the targets and match flags, four dice to throw, three
    /// rolls, zero rolls used, and the panel back to its in-turn layout.
    /// </summary>
    private void newGame(){
        randomButton.interactable = true;
        // The dice faces follow the current player's chosen look.
        faces.set(players.diceLook[currPlayer]);
        die1Display.reset();
        die2Display.reset();
        die3Display.reset();
        die4Display.reset();

        matched1 = false;
        matched2 = false;
        matched3 = false;
        matched4 = false;

        remaining = 4;
        rollsLeft = 3;
        roundsRolled = 0;
        roll.interactable = true;
        roll.gameObject.SetActive(true);
        turnText.gameObject.SetActive(true);
        results.gameObject.SetActive(false);
        nextPlayerButton.gameObject.SetActive(false);
        quitButton.gameObject.SetActive(false);
        resultsbutton.gameObject.SetActive(false);
        pause.gameObject.SetActive(true);

        scroller.SetActive(false);
        roundsLeft.gameObject.SetActive(true);
        nextRoundButton.gameObject.SetActive(false);
        diceValues.reset();
    }
    /// <summary>
    /// Uses up one roll. It locks the target displays and both roll buttons, then tosses the
    /// unmatched dice with the player's look and sound. Update unlocks the roll button again only
    /// once allValued is true.
    /// </summary>
    public void throwDice(){
        die1Display.setInteractable(false);
        die2Display.setInteractable(false);
        die3Display.setInteractable(false);
        die4Display.setInteractable(false);

        roll.interactable = false;
        randomButton.interactable = false;
        
        rollsLeft--;
        roundsRolled++;
        diceValues.eraseSome();
        diceValues.toss(remaining, players.diceLook[currPlayer], players.soundChoice[currPlayer]);
    }
    /// <summary>
    /// Pins one rolled die to each open target. A die equal to a target and not yet kept is stopped
    /// and kept; the target's display is disabled, remaining drops and rollsLeft goes back to 3.
    /// Example: targets 2, 2, 5, 6 with rolled 2, 5, 3 match the first 2 and the 5. The second 2
    /// stays open, because the only die showing 2 is already kept.
    /// </summary>
    private void check(){
        for(int i = 0; i < diceValues.rolled.Count; i++){
            if(matched1 == false && diceValues.rolled[i].value == value1 && diceValues.rolled[i].keep == false){
                remaining--;
                diceValues.rolled[i].stopMovement();
                diceValues.rolled[i].keep = true;
                matched1 = true;
                die1Display.disable();
                rollsLeft = 3;
            }
            if(matched2 == false && diceValues.rolled[i].value == value2 && diceValues.rolled[i].keep == false){
                remaining--;
                diceValues.rolled[i].stopMovement();
                diceValues.rolled[i].keep = true;
                matched2 = true;
                die2Display.disable();
                rollsLeft = 3;
            }
            if(matched3 == false && diceValues.rolled[i].value == value3 && diceValues.rolled[i].keep == false){
                remaining--;
                diceValues.rolled[i].stopMovement();
                diceValues.rolled[i].keep = true;
                matched3 = true;
                die3Display.disable();
                rollsLeft = 3;
            }
            if(matched4 == false && diceValues.rolled[i].value == value4 && diceValues.rolled[i].keep == false){
                remaining--;
                diceValues.rolled[i].stopMovement();
                diceValues.rolled[i].keep = true;
                matched4 = true;
                die4Display.disable();
                rollsLeft = 3;
            }
        }
    }
    /// <summary>
    /// Picks four targets in 1..6 (Random.Range with ints excludes its upper bound) and shows them
    /// on the displays, from which Update reads them back.
    /// </summary>
    private void selectDice(){
        value1 = Random.Range(1, 7);
        value2 = Random.Range(1, 7);
        value3 = Random.Range(1, 7);
        value4 = Random.Range(1, 7);
        die1Display.setFace(value1);
        die2Display.setFace(value2);
        die3Display.setFace(value3);
        die4Display.setFace(value4);
    }
    /// <summary>
    /// Hides the turn UI and builds the results for players.mode, which is compared as an exact
    /// string. Any other mode shows nothing further.
    /// </summary>
    private void finish(){
        resultsbutton.gameObject.SetActive(false);
        roll.gameObject.SetActive(false);
        roundsLeft.gameObject.SetActive(false);
        turnText.gameObject.SetActive(false);
        quitButton.gameObject.SetActive(false);
        results.gameObject.SetActive(false);

        if (players.mode == "elimination"){elimination();}
        if (players.mode == "classic"){classic();}
        if (players.mode == "grand prix"){grandPrix();}
        if (players.mode == "reverse"){reverse();}
        //classic, elimination, grand prix, reverse
    }
    /// <summary>
    /// Scores the round as pass or fail, where a finite score passes. With two or more passing, the
    /// failures are removed and Next round stays visible. With exactly one, that player is shown as
    /// winner and Next round is hidden. With none, every player is told to redo the round and the
    /// roster is left unchanged.
    /// </summary>
    private void elimination(){
        nextRoundButton.gameObject.SetActive(true);
        // The full roster is saved only once, on the first elimination round, for completeReset.
        if(initialPlayers.Count() == 0){
            initialPlayers.Set(players);
        }
        int completedCount = 0;
        for(int i = 0; i < players.Count(); i++){
            if(players.scores[i] != Mathf.Infinity){
                completedCount++;
            }
        }
        List<GameObject> temp;
        temp = new List<GameObject>();
        //now we get the scoreboard...
        resultPrefab.setInfo("Player", "Result");
        GameObject holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
        temp.Add(holder);
        if(completedCount > 1){
            //more than 1 person made it! Just keep going with the game, not the whole game, again...
            for(int i = 0; i < players.Count(); i++){
                if(players.scores[i] != Mathf.Infinity){
                    resultPrefab.setInfo(players.names[i], "Passed");
                }else{
                    resultPrefab.setInfo("Eliminated", "N/A");
                }
                holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
                temp.Add(holder);
            }
            // Removal runs backwards so that RemoveAt does not shift the indices still to be
            // visited.
            for(int i = players.Count() - 1; i > -1; i--){
                if(players.scores[i] == Mathf.Infinity){
                    players.RemoveAt(i);
                }
            }
        }else if(completedCount == 1){
            //game is over, we have a winner
            for(int i = 0; i < players.Count(); i++){
                if(players.scores[i] != Mathf.Infinity){
                    resultPrefab.setInfo(players.names[i], "Winner!!!");
                }else{
                    resultPrefab.setInfo("Eliminated", "N/A");
                }
                holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
                temp.Add(holder);
                nextRoundButton.gameObject.SetActive(false);
            }
            for(int i = players.Count() - 1; i > -1; i--){
                if(players.scores[i] == Mathf.Infinity){
                    players.RemoveAt(i);
                }
            }
        }else{
            //everyone failed... redo the game...
            for(int i = 0; i < players.Count(); i++){
                    resultPrefab.setInfo(players.names[i], "Redo");
                holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
                temp.Add(holder);
            }
            
        }
        // Rows are stacked 30 units apart from y 0 at x 106. The content height is 10 plus 30 for
        // each row, so a header and three players give 130.
        int xPos;
        int yPos;
        Vector2 contentSize;
        Vector3 titlePos;
        xPos = 106;
        yPos = 0;
        contentSize = new Vector2(0, 10);
        titlePos = new Vector3(xPos, yPos, 0);
        for(int i = 0; i < temp.Count; i++){
            temp[i].transform.localPosition = titlePos;
            titlePos.y -= 30;
            contentSize.y += 30;
        }
        resultHolder.GetComponent<RectTransform>().sizeDelta = contentSize;

        scroller.SetActive(true);
    }
    /// <summary>
    /// Ranks the round by fewest rolls, with ties sharing a place, then puts the turn-order data
    /// back for the next round. With one player it records a high score instead.
    /// </summary>
    private void classic(){
        //indicator if its time to end and display a "high score" list..
        if(players.Count() == 1){
            highScores();
            return;
        }
        List<GameObject> temp;
        List<string> newNames;
        List<bool> newHuman;
        int minimum;
        GameObject holder;
        newNames = new List<string>();
        newHuman = new List<bool>();
        List<Material> newLook = new List<Material>(players.diceLook);
        List<int> newSound = new List<int>(players.soundChoice);
        // Sorting swaps whole entries, so names, humanity, looks and sounds are copied first and put
        // back after, keeping turn order. Scores stay in sorted order.
        for(int i = 0; i < players.Count(); i++){
            newNames.Add(players.names[i]);
            newHuman.Add(players.humanity[i]);
        }
        // Selection sort by ascending score; an infinite (failed) score ends up last.
        for(int i = 0; i < players.Count(); i++){
            minimum = i;
            for(int j = i + 1; j < players.Count(); j++){
                if(players.scores[j] < players.scores[minimum]){
                    minimum = j;
                }
            }
            players.swap(i, minimum);
        }

        temp = new List<GameObject>();
        resultPrefab.setInfo("Player", "Score");
        holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
        temp.Add(holder);
        int place = 1;
        for(int i = 0; i < players.Count(); i ++){
            resultPrefab.setInfo(place.ToString() + ". " + players.names[i], players.scores[i].ToString());
            // The place goes up only when the next score differs, so scores 3, 3, 5 show places 1,
            // 1, 2.
            if(i < players.Count() - 1 && players.scores[i] != players.scores[i+1] ){
                place ++;
            }
            holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
            temp.Add(holder);
        }
        for(int i = 0; i < players.Count(); i++){
            players.names[i] = newNames[i];
            players.humanity[i] = newHuman[i];
            players.diceLook[i] = newLook[i];
            players.soundChoice[i] = newSound[i];
        }
        int xPos;
        int yPos;
        Vector2 contentSize;
        Vector3 titlePos;
        xPos = 106;
        yPos = 0;
        contentSize = new Vector2(0, 10);
        titlePos = new Vector3(xPos, yPos, 0);
        for(int i = 0; i < temp.Count; i++){
            temp[i].transform.localPosition = titlePos;
            titlePos.y -= 30;
            contentSize.y += 30;
        }
        resultHolder.GetComponent<RectTransform>().sizeDelta = contentSize;
        scroller.SetActive(true);
    }
    /// <summary>
    /// Adds round points and ranks the players by running total. Players are sorted by rolls, each
    /// gets (Count - place + 1) * 3 points with tied scores sharing a place, and then they are
    /// sorted by total for display. Finally they go back to the order found on entry, matched by
    /// name.
    /// </summary>
    private void grandPrix(){
        if(matchSet < 4){
            nextRoundButton.gameObject.SetActive(true);
        }
        matchSet++;
        List<GameObject> temp;
        GameObject holder;
        List<string> newNames;
        newNames = new List<string>();
        newNames.AddRange(players.names);
        int minimum;
        for(int i = 0; i < players.Count(); i++){
            minimum = i;
            for(int j = i + 1; j < players.Count(); j++){
                if(players.scores[j] < players.scores[minimum]){
                    minimum = j;
                }
            }
            players.swap(i, minimum);
        }
        int place;
        place = 1;
        List<int> bonus;
        bonus = new List<int>();
        for(int i = 0; i < players.Count(); i++){
            // Example with three players scoring 2, 2 and 4 rolls: places 1, 1 and 2 give 9, 9 and
            // 6 points.
            bonus.Add((players.Count()- place + 1) * 3);
            players.gpScoreTotal[i] += bonus[i];
            if(i < players.Count() - 1 && players.scores[i] != players.scores[i+1] ){
                place ++;
            }
        }
        //srt it all again, by points!
        for(int i = 0; i < players.Count(); i++){
            minimum = i;
            for(int j = i + 1; j < players.Count(); j++){
                if(players.gpScoreTotal[j] > players.gpScoreTotal[minimum]){
                    minimum = j;
                }
            }
            players.swap(i, minimum);
            // bonus is swapped along with the players, so each row still shows that player's own
            // points.
            int k = bonus[i];
            bonus[i] = bonus[minimum];
            bonus[minimum] = k;
        }
        temp = new List<GameObject>();
        place = 1;
        resultPrefab.setInfo("Player", "Bonus Total");
        holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
        temp.Add(holder);
        for(int i = 0; i < players.Count(); i ++){
            resultPrefab.setInfo(place.ToString() + ". " + players.names[i],"(+" + bonus[i].ToString() + ")\t" + players.gpScoreTotal[i].ToString());
            // Rows are ordered by total, so equal totals share a place.
            if(i < players.Count() - 1 && players.gpScoreTotal[i] != players.gpScoreTotal[i+1] ){
                place ++;
            }
            holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
            temp.Add(holder);
        }
        // Each name found on entry is moved back to its old position, so the turn order carries
        // into the next round.
        for(int i = 0; i < players.Count(); i++){
            for(int j = 0; j < players.Count(); j++){
                if(newNames[i] == players.names[j]){
                    players.swap(i, j);
                }
            }
        }
        int xPos;
        int yPos;
        Vector2 contentSize;
        Vector3 titlePos;
        xPos = 106;
        yPos = 0;
        contentSize = new Vector2(0, 10);
        titlePos = new Vector3(xPos, yPos, 0);
        for(int i = 0; i < temp.Count; i++){
            temp[i].transform.localPosition = titlePos;
            titlePos.y -= 30;
            contentSize.y += 30;
        }
        resultHolder.GetComponent<RectTransform>().sizeDelta = contentSize;
        scroller.SetActive(true);
    }
    /// <summary>
    /// Works like classic, but the most rolls rank first and a failed turn counts as 0, which
    /// places it last.
    /// </summary>
    private void reverse(){
        if(players.Count() == 1){
            highScores();
            return;
        }
        List<GameObject> temp;
        List<string> newNames;
        List<bool> newHuman;
        int maximum;
        GameObject holder;
        newNames = new List<string>();
        newHuman = new List<bool>();
        List<Material> newLook = new List<Material>(players.diceLook);
        List<int> newSound = new List<int>(players.soundChoice);
        for(int i = 0; i < players.Count(); i++){
            newNames.Add(players.names[i]);
            newHuman.Add(players.humanity[i]);
            // Infinity becomes 0 before sorting, so a failure ranks below every finished score.
            if(players.scores[i] == Mathf.Infinity){
                players.scores[i] = 0;
            }
        }
        for(int i = 0; i < players.Count(); i++){
            maximum = i;
            for(int j = i + 1; j < players.Count(); j++){
                if(players.scores[j] > players.scores[maximum]){
                    maximum = j;
                }
            }
            players.swap(i, maximum);
        }

        temp = new List<GameObject>();
        resultPrefab.setInfo("Player", "Score");
        holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
        temp.Add(holder);
        int place = 1;
        for(int i = 0; i < players.Count(); i ++){
            resultPrefab.setInfo(place.ToString() + ". " + players.names[i], players.scores[i].ToString());
            if(i < players.Count() - 1 && players.scores[i] != players.scores[i+1] ){
                place ++;
            }
            holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
            temp.Add(holder);
        }
        for(int i = 0; i < players.Count(); i++){
            players.names[i] = newNames[i];
            players.humanity[i] = newHuman[i];
            players.diceLook[i] = newLook[i];
            players.soundChoice[i] = newSound[i];
        }
        int xPos;
        int yPos;
        Vector2 contentSize;
        Vector3 titlePos;
        xPos = 106;
        yPos = 0;
        contentSize = new Vector2(0, 10);
        titlePos = new Vector3(xPos, yPos, 0);
        for(int i = 0; i < temp.Count; i++){
            temp[i].transform.localPosition = titlePos;
            titlePos.y -= 30;
            contentSize.y += 30;
        }
        resultHolder.GetComponent<RectTransform>().sizeDelta = contentSize;

        scroller.SetActive(true);
    }
    /// <summary>
    /// Puts back the elimination roster saved on the first elimination round, if there is one,
    /// and clears the grand prix totals.
    /// </summary>
    private void completeReset(){
        if(initialPlayers.Count() > 0){
            players.Set(initialPlayers);
        }
        for(int i = 0; i < players.Count(); i++){
            players.gpScoreTotal[i] = 0;
        }
    }
    /// <summary>
    /// Destroys every scoreboard row, walking the children from the last one; Destroy takes effect
    /// at the end of the frame.
    /// </summary>
    private void resetBoard(){
        for(int i = resultHolder.transform.childCount - 1; i > -1; i--){
            Destroy(resultHolder.transform.GetChild(i).gameObject, 0f);
        }
    }
    /// <summary>
    /// Merges the lone player's result into the saved list for the mode. It loads the list, appends
    /// the new score, and sorts ascending for classic or descending otherwise, with failures
    /// counted as 0. It then saves the list and shows up to ten rows.
    /// </summary>
    private void highScores(){
        List<string> newNames;
        newNames = new List<string>();
        playerList high;
        high = new playerList();
        high.mode = players.mode;
        LoadData(ref high);
        // The new entry is appended last, so its score is set through the final index.
        high.addValues(players.names[0], false, null, 0);
        high.scores[high.Count() - 1] = players.scores[0];
        high.removeHumanityAndGPScores();


        
        if(players.mode == "classic"){
            Debug.Log("CLassical");
            for(int i = 0; i < high.Count(); i++){
                int minimum;
                minimum = i;
                for(int j = i + 1; j < high.Count(); j++){
                    if(high.scores[j] < high.scores[minimum]){
                        minimum = j;
                    }
                }
                high.swap(i, minimum);
            }
            Debug.Log("sorted");
        }else{
            Debug.Log("Reverse");
            //inf  to this num...
            for(int i = 0; i < high.Count(); i++){
                if(high.scores[i] == Mathf.Infinity){
                    high.scores[i] = 0;
                }
            }
            Debug.Log(high.Count().ToString() + "Set to 0, sorting");
            for(int i = 0; i < high.Count(); i++){
                
                int maximum;
                maximum = i;
                for(int j = i + 1; j < high.Count(); j++){
                    if(high.scores[j] > high.scores[maximum]){
                        maximum = j;
                    }
                }
                Debug.Log(high.names[i] + i.ToString() + " " + high.names[maximum] + maximum.ToString());
                high.swap(i, maximum);
            }
            Debug.Log("sorteded");
        }
        
        SaveData(ref high);
        Debug.Log("displaying results");
        List<GameObject> temp;
        GameObject holder;
        temp = new List<GameObject>();
        resultPrefab.setInfo("HighScores:", "");
        holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
        temp.Add(holder);
        int place = 1;
        // At most ten rows are shown; SaveData has already cut the list down to ten.
        for(int i = 0; i < high.Count() && i < 10; i ++){
            resultPrefab.setInfo(place.ToString() + ". " + high.names[i], high.scores[i].ToString());
            if(i < high.Count() - 1 && high.scores[i] != high.scores[i+1] ){
                place ++;
            }
            holder = Instantiate(resultPrefab.gameObject, resultHolder.transform, false);
            temp.Add(holder);
        }
        int xPos;
        int yPos;
        Vector2 contentSize;
        Vector3 titlePos;
        xPos = 106;
        yPos = 0;
        contentSize = new Vector2(0, 10);
        titlePos = new Vector3(xPos, yPos, 0);
        for(int i = 0; i < temp.Count; i++){
            temp[i].transform.localPosition = titlePos;
            titlePos.y -= 30;
            contentSize.y += 30;
        }
        resultHolder.GetComponent<RectTransform>().sizeDelta = contentSize;

        scroller.SetActive(true);
    }
    /// <summary>
    /// Reads the JSON file named after the mode in persistentDataPath into high's names and scores.
    /// A missing file, or JSON that makes FromJson throw ArgumentException, leaves high as it was.
    /// </summary>
    private void LoadData(ref playerList high){
        Debug.Log("Loading from file");
        tempPlayers data;
        data = new tempPlayers();
        if(File.Exists(Application.persistentDataPath + "/" + high.mode + ".dat")){
            try{
                data = JsonUtility.FromJson<tempPlayers>(File.ReadAllText(Application.persistentDataPath + "/" + high.mode + ".dat"));
            }catch(System.ArgumentException){
                data = null;
            }
            if(data != null){
                Debug.Log("Game data loaded!");
                //we will need to convert...
                high.convertNames(data.names);
                high.convertScores(data.scores);
            }
        }else{
            Debug.Log("no file");
        }
        Debug.Log("Finished loadingf from file");
    }
    /// <summary>
    /// Keeps the first ten entries, which are the best ten because highScores sorts before saving,
    /// and overwrites the mode's file with them as JSON.
    /// </summary>
    private void SaveData(ref playerList high){
        Debug.Log("saving data to file");
        while(high.Count() > 10){
            high.RemoveAt(high.Count() - 1);
        }
        tempPlayers save;
        save = new tempPlayers();
        save.convertNames(high.names);
        save.convertScores(high.scores);
        File.WriteAllText(Application.persistentDataPath + "/" + high.mode  + ".dat", JsonUtility.ToJson(save));
        Debug.Log("finished");
    }
}

/*
 * Runs the in-game pause screen. Pause and unPause switch which buttons, sliders and texts are
 * active, and set this object's font size to 36 or 0 to show or hide its own text. The P, Esc and
 * M input messages toggle pause, fullscreen and mute. The rules for the first playerList's mode
 * are split into lines at start and shown seven per page. Quitting removes the player list object
 * and loads the menu scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using System.IO;

public class pause : MonoBehaviour
{
    public Button resume;
    public Button roll;
    public Button rules;
    public Button rquit;
    public Button back;
    public Button newGame;
    public Button resultsquit;

    public Button nextButt;
    public Button unDisplayRules;
    public Slider mus;
    public Slider sfx;

    public TMPro.TextMeshProUGUI rulesToDisplay;
    public TMPro.TextMeshProUGUI roundsRemaining;
    public TMPro.TextMeshProUGUI whosturn;

    TMPro.TextMeshProUGUI thisObject;
    bool paused;
    
    string filename;
    StreamReader reader;
    int nextSet;

    public List<string> lines;
    public TextAsset clas;
    public TextAsset elim;
    public TextAsset grand;
    public TextAsset rev;
    public muteunmute music;

    /// <summary>
    /// Lines per rules page. It sets both the paging step and when the next and previous buttons
    /// appear.
    /// </summary>
    int displayLines = 7;
    // Start is called before the first frame update
    void Start()
    {
        unDisplayRules.gameObject.SetActive(false);
        nextButt.gameObject.SetActive(false);

        // Needs at least one playerList in the scene; otherwise indexing the empty result throws.
        filename = FindObjectsOfType<playerList>()[0].mode;

        paused = false;

        thisObject = GetComponent<TMPro.TextMeshProUGUI>();
        // The scene opens unpaused, and paused starts false to match.
        unPause();
        resume.onClick.AddListener(() =>{
            unPause();
            paused = false;
        });

        newGame.onClick.AddListener(() =>{
            unPause();
            paused = false;
        });

        rquit.onClick.AddListener(() =>{
            restart();
        });

        resultsquit.onClick.AddListener(() =>{
            restart();
        });

        // Opening the rules always starts at the first page.
        rules.onClick.AddListener(() =>{
            nextSet = 0;
            displayRules(nextSet);
        });

        nextButt.onClick.AddListener(() =>{
            shift(true);
            displayRules(nextSet);
        });

        back.onClick.AddListener(() =>{
            Pause();
        });

        unDisplayRules.onClick.AddListener(() =>{
            shift(false);
            displayRules(nextSet);
        });

        // An unrecognised mode shows the single word "error" as the rules.
        string data;
        if(filename == "classic"){
            data = clas.text;
        }else if(filename == "elimination"){
            data = elim.text;
        }else if(filename == "grand prix"){
            data = grand.text;
        }else if(filename == "reverse"){
            data = rev.text;
        }else{
            data = "error";
        }

        int ptr = 0;
        // Splits rules into lines; a last line without a newline keeps its final character.
        while(ptr < data.Length){
            for(int j = ptr; j < data.Length; j++){
                // Example: "ab\ncd" gives "ab" at the newline and "cd" at the last index.
                if(data[j] == '\n' || j == data.Length-1){
                    lines.Add(data.Substring(ptr,j-ptr + (data[j] == '\n' ? 0 : 1)));
                    ptr = j+1;
                }
            }
        }
    }

    // Update is called once per frame
    void Update(){
        
    }

    private void OnPPress(InputValue input){
        if(paused){
            unPause();
        }else{
            Pause();
        }
        // Flipped after acting, so the next press does the opposite; Resume and New Game clear it.
        paused = !paused;
    }

    private void OnEsc(InputValue input){
        Screen.fullScreen = !Screen.fullScreen;
    }

    /// <summary>
    /// Each M press toggles mute on both sliders through muteunmute.
    /// </summary>
    private void OnMPress(InputValue input){
        music.mutingHandler();
    }

    public void Pause(){
        resume.gameObject.SetActive(true);
        rules.gameObject.SetActive(true);
        rquit.gameObject.SetActive(true);
        roll.gameObject.SetActive(false);

        back.gameObject.SetActive(false);
        newGame.gameObject.SetActive(true);
        roundsRemaining.gameObject.SetActive(false);
        rulesToDisplay.gameObject.SetActive(false);
        whosturn.gameObject.SetActive(false);

        thisObject.fontSize = 36;
        unDisplayRules.gameObject.SetActive(false);
        nextButt.gameObject.SetActive(false);
        mus.gameObject.SetActive(true);
        sfx.gameObject.SetActive(true);

    }

    public void unPause(){
        resume.gameObject.SetActive(false);
        rules.gameObject.SetActive(false);
        rquit.gameObject.SetActive(false);
        roll.gameObject.SetActive(true);

        rulesToDisplay.gameObject.SetActive(false);
        back.gameObject.SetActive(false);
        newGame.gameObject.SetActive(false);
        mus.gameObject.SetActive(false);
        sfx.gameObject.SetActive(false);

        roundsRemaining.gameObject.SetActive(true);
        whosturn.gameObject.SetActive(true);

        thisObject.fontSize = 0;
    }

    /// <summary>
    /// A negative page sends the player back to the pause menu instead of showing rules.
    /// </summary>
    void displayRules(int val){
        if(val < 0){
            Pause();
            return;
        }

        nextButt.gameObject.SetActive(true);
        // With 16 lines, pages start at 0, 7 and 14. Next is hidden only on page 14, since 14 >=
        // 16 - 7 = 9 while 7 is not.
        if(val >= lines.Count-displayLines){
            nextButt.gameObject.SetActive(false);

        }
        
        // Previous is offered from the second page on.
        if(val >= displayLines){
            unDisplayRules.gameObject.SetActive(true);
        }else{
            unDisplayRules.gameObject.SetActive(false);
        }

        rulesToDisplay.text = "";
        for(int i = val; i < val+displayLines && i < lines.Count; i++)
            rulesToDisplay.text += lines[i]+"\n";
        
        // unPause first resets the shared controls. The lines after it then hide the game HUD and
        // roll button and show the rules with Back.
        unPause();
        whosturn.gameObject.SetActive(false);
        roundsRemaining.gameObject.SetActive(false);
        roll.gameObject.SetActive(false);
        rulesToDisplay.gameObject.SetActive(true);
        back.gameObject.SetActive(true);
    }

    void shift(bool goingUP){
        if(goingUP)
            nextSet += displayLines;
        else
            nextSet -= displayLines;
    }

    void restart(){
        // Throws if no object is tagged "player list"; otherwise that object is destroyed before
        // the menu scene loads.
        Destroy(GameObject.FindGameObjectsWithTag("player list")[0],0.0f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
    }
}

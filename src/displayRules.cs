/*
 * Loads a rules text file from Assets/Rules at start and shows it five lines at a time. The
 * display and next buttons both advance the same shared page position.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class displayRules : MonoBehaviour
{
    public string filename;
    StreamReader reader;
    int nextSet;
    public Button display;
    public Button nextButt;
    public Text rules;

    public List<string> lines;
    void Start()
    {
        reader = new StreamReader("./Assets/Rules/"+filename+".txt");

        nextSet = 0;

        while(!reader.EndOfStream){
            lines.Add(reader.ReadLine());
        }
        reader.Close();

        display.onClick.AddListener(() =>{
            displayLines(ref nextSet);
        });

        nextButt.onClick.AddListener(() =>{
            displayLines(ref nextSet);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void displayLines(ref int next){
        rules.text = "";
        for(int i = next; i < next+5 && i < lines.Count; i++)
            rules.text += lines[i]+"\n";
        
        next += 5;
    }
}

/*
 * Makes random names by splicing words from a newline-separated list that Start splits into dict.
 * portman starts from a random whole word. It then cuts the name at a random inner position and
 * appends the tail of a dict word whose character at a shared random offset matches the cut
 * character. Each change lowers the chance of another; an unchanged attempt retries at the same
 * chance.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;

public class genname : MonoBehaviour
{
    public string generatedName;
    public TextAsset file;
    public List<string> dict;
    public Button genne;
    public InputField nameSpace;

    void Start()
    {
        String raw_text = file.text;

        int ptr = 0;
        //"Adam\n" => Adam
        while(ptr < raw_text.Length){
            // Each newline closes a word and moves ptr past it, so "Adam\nEve" yields "Adam" here
            // and "Eve" below as the trailing piece.
            for(int j = ptr; j < raw_text.Length; j++){
                if(raw_text[j] == '\n'){
                    dict.Add(raw_text.Substring(ptr,j-ptr));
                    ptr = j+1;
                }
            }
            if(ptr < raw_text.Length){
                dict.Add(raw_text.Substring(ptr));
                ptr = raw_text.Length;
            }
        }

        genne.onClick.AddListener(() => {
            nameSpace.text = generate();
        });

    }

    void Update()
    {
        
    } 


    public string generate(){
        generatedName = "";
        portman(ref generatedName,100);
        return generatedName;
    }

    //Parameters
    //name: The name that is being made
    //percentage: The percent chance the code will do one itteration of replacement
    void portman(ref string name,int percentage){

        // Range(0, 101) gives 0 to 100, so at 100 this never returns. After each change, integer
        // division steps the chance down as 100, 75, 56, 42.
        if(UnityEngine.Random.Range(0,101) > percentage){
            return;
        }

        //Setup 
        if(name.Length == 0){
            name = dict[UnityEngine.Random.Range(0,1000000000)%dict.Count];
            portman(ref name,percentage);
            return;
        }
        
        List<string> validReplace = new List<string>();
        string oldName = name;
        int randomIndex = UnityEngine.Random.Range(1,name.Length-1);
        char replaceChar = name[randomIndex];
        int pull = UnityEngine.Random.Range(0,1000000000);

        for(int i = 0; i < dict.Count; i++){
            if(replaceChar == dict[i][pull%(dict[i].Length-1)])
                validReplace.Add(dict[i]);
        }
        
        if(validReplace.Count == 0){
            portman(ref name,percentage);
            return;
        }
        int val = UnityEngine.Random.Range(0,validReplace.Count);
        // Example: name "Adam" cut at index 2 ('a'), with the word "Sarah" and pull % 4 = 1 ('a'),
        // gives "Ad" + "arah" = "Adarah".
        name = name.Substring(0,randomIndex) + 
            validReplace[val].Substring(pull%(validReplace[val].Length-1),
            validReplace[val].Length - pull%(validReplace[val].Length-1) );

        if(oldName == name)
            portman(ref name,percentage);
        else
            portman(ref name,3*percentage/4);
    }
}

/*
 * Holds players as parallel lists, where index i in every list describes the same player.
 * addValues appends to each list, swap and RemoveAt keep the lists aligned, and Count reports the
 * size of names. Set replaces the contents with another playerList's and leaves mode unchanged.
 * removeHumanityAndGPScores empties every list except names and scores, the same pair that the
 * serializable tempPlayers holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class playerList : MonoBehaviour
{
    public List<string> names = new List<string>();
    public List<bool> humanity = new List<bool>();
    public List<float> scores = new List<float>();

    public List<int> gpScoreTotal = new List<int>();

    public List<Material> diceLook = new List<Material>();
    public List<int> soundChoice = new List<int>();

    public string mode;
    

    public playerList(){
        
    }

    public void Set(playerList p){
        // Clears by removing index 0 until names is empty, then copies p's entries.
        while(Count() > 0){
            RemoveAt(0);
        }

        names.AddRange(p.names);
        humanity.AddRange(p.humanity);
        scores.AddRange(p.scores);
        gpScoreTotal.AddRange(p.gpScoreTotal);
        diceLook.AddRange(p.diceLook);
        soundChoice.AddRange(p.soundChoice);

    }
    public void addValues(string pN, bool hu, Material dl,int sounding){
        names.Add(pN);
        humanity.Add(hu);
        // A new player starts with score -1 and gpScoreTotal 0.
        scores.Add(-1);
        gpScoreTotal.Add(0);
        diceLook.Add(dl);
        soundChoice.Add(sounding);
    }


    public int Count(){
        return names.Count;
    }

    //Swaps positions within the list
    public void swap(int i, int j){
        // Each list is swapped only when it is non-empty, so swapping still works after
        // removeHumanityAndGPScores has emptied the other lists.
        if(names.Count > 0){
            Debug.Log("swapping names");
            string k = names[i];
            names[i] = names[j];
            names[j] = k;
        }

        if(humanity.Count > 0){
            Debug.Log("swapping humanity");
            bool k = humanity[i];
            humanity[i] = humanity[j];
            humanity[j] = k;
        }

        if(scores.Count > 0){
            Debug.Log("swapping scores");
            float k = scores[i];
            scores[i] = scores[j];
            scores[j] = k;
        }
        
        if(gpScoreTotal.Count > 0){
            Debug.Log("swapping gpScoreTotal");
            int k = gpScoreTotal[i];
            gpScoreTotal[i] = gpScoreTotal[j];
            gpScoreTotal[j] = k;
        }

        if(diceLook.Count > 0){
            Material k = diceLook[i];
            diceLook[i] = diceLook[j];
            diceLook[j] = k;
        }

        if(soundChoice.Count > 0){
            int k = soundChoice[i];
            soundChoice[i] = soundChoice[j];
            soundChoice[j] = k;
        }

    }

    public void RemoveAt(int i){
        // Bounds checks let removal go ahead when the lists have different lengths, such as after
        // some were emptied.
        if(i < names.Count)
            names.RemoveAt(i);
        if(i < humanity.Count)
            humanity.RemoveAt(i);
        if(i < scores.Count)
            scores.RemoveAt(i);        
        if(i < gpScoreTotal.Count)
            gpScoreTotal.RemoveAt(i);
        if(i < diceLook.Count)
            diceLook.RemoveAt(i);
        if(i < soundChoice.Count)
            soundChoice.RemoveAt(i);
    }

    public void convertNames(List<string>t){
        // Assigns the given list itself, so later changes to t show up in names.
        names = t;
    }

    public void convertScores(List<float> t){
        scores = t;
    }

    public void removeHumanityAndGPScores(){
        
        // Removing from the end clears each list one element at a time, while names and scores are
        // kept.
        for(int i = humanity.Count-1;i > -1;i--){
            humanity.RemoveAt(i);
        }
        for(int i = gpScoreTotal.Count-1; i > -1;i--){
            gpScoreTotal.RemoveAt(i);
        }
        for(int i = diceLook.Count-1;i > -1;i--){
            diceLook.RemoveAt(i);
        }
        for(int i = soundChoice.Count-1; i > -1;i--){
            soundChoice.RemoveAt(i);
        }
    }
}

/// <summary>
/// Serializable lets Unity's serializers, such as JsonUtility, save and load the two public lists.
/// </summary>
[System.Serializable]
public class tempPlayers{
    public List<string> names = new List<string>();
    public List<float> scores = new List<float>();
    public tempPlayers(){
        names = new List<string>();
        scores = new List<float>();
    }
        public void convertNames(List<string>t){
        names = t;
    }

    public void convertScores(List<float> t){
        scores = t;
    }
}

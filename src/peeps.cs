/*
 * Holds one player's name, whether they are human, and roundsNeeded, which the constructor sets to
 * -1.
 */
using UnityEngine;

public class peeps : MonoBehaviour
{
    public bool human;
    public string playerName;
    public int roundsNeeded;

    public peeps(string pN,bool hu){
        this.playerName = pN;
        this.human = hu;
        this.roundsNeeded = -1;
    }
    
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}

/*
 * Every 0.3 seconds gives one image in content a new random opaque colour, stepping through the
 * list in order and wrapping to the start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class colorChanging : MonoBehaviour
{
    public Button clicker;
    public List<Image> content;

    public int waitFrames;
    public int lastWorkedON=0;
    public int length;
    public int numCalled;
    Color gold;
    Color reset;
    Color gray;
    private float timer;
    private float waitTime=0.3f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if(timer < waitTime)
            return;
        // Resetting to zero, rather than subtracting waitTime, drops any leftover time, so one
        // long frame never causes two recolours.
        timer = 0;
        randomColor();
    }

    Color genColor(){
        return new Color(Random.Range(0.0f,1.0f),Random.Range(0.0f,1.0f),Random.Range(0.0f,1.0f),1f);
    } 

    void randomColor(){
        content[lastWorkedON].color = genColor();
        // With three images the index runs 0, 1, 2, 0.
        lastWorkedON = (lastWorkedON + 1) % content.Count;
    }
}

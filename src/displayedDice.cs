/*
 * A button showing one die face chosen by the player, using sprites from vvv.chosen. The increase
 * and decrease buttons step the value through 1 to 6 with wrap-around.
 */
using UnityEngine;
using UnityEngine.UI;

public class displayedDice : MonoBehaviour
{
    public Button face;
    public Button decrease;
    public Button increase;
    public values vvv;
    public int value;
    void Start()
    {
        increase.onClick.AddListener(() => {
            uptick();   
        });
        decrease.onClick.AddListener(() => {
            downtick();
        });
        reset();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void uptick(){
        // A value of 5 gives 6 % 6 = 0, which maps to 6, and a value of 6 gives 1.
        value = (1+value)%6;
        if(value == 0)
            value = 6;
        setFace(value);
    }

    void downtick(){
        // Stepping down from 1 gives 0, which wraps to 6.
        value = value-1;
        if(value == 0)
            value = 6;
        setFace(value);
    }

    public void reset(){
        value = 1;
        setFace(value);

        increase.interactable = true;
        decrease.interactable = true;
        face.interactable = true;
    }

    /// <summary>
    /// Only the arrow buttons change here; the face button is switched off separately by disable.
    /// </summary>
    public void setInteractable(bool val){
        increase.interactable = val;
        decrease.interactable = val;
    }

    public void setFace(int val){
        // val must be 1 to 6, since it indexes chosen[val - 1].
        face.GetComponent<Image>().sprite = vvv.chosen[val-1];
        value = val;
    }

    public void disable(){
        face.interactable = false;
    }

}

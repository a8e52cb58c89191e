/*
 * Sets an image's sprite from a slider: zero shows the muted sprite, and other values pick from
 * options, which split 0 to 1 into equal bands.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class changingSlider : MonoBehaviour
{
    public Slider mainObject;
    public Image imageToChange;

    public Sprite muttedResult;
    public List<Sprite> options;

    void Start()
    {
        splitImages();

        mainObject.onValueChanged.AddListener(delegate{
            splitImages();
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void splitImages(){
        float quantity = mainObject.value;
        float division = 1f/options.Count;
        for(int i = 0; i < options.Count; i++){
            if(quantity == 0){
                imageToChange.sprite = muttedResult;
                return;
            }
            // With four options each band is 0.25 wide, so 0.3 matches i = 1 and shows options[1].
            // Values above 1 match no band and leave the sprite unchanged.
            if(quantity <= (division * (i+1))){
                imageToChange.sprite = options[i];
                return;
            }
        }
    }
}

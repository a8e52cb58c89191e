/*
 * Toggles both volume sliders between muted and their earlier level, saving each slider's value
 * separately. A saved value of zero means that slider is not muted.
 */
using UnityEngine;
using UnityEngine.UI;


public class muteunmute : MonoBehaviour {

    public Slider musicSlider;
    public Slider diceSlider;

    private float unmutevalueM;
    private float unmutevalueD;

    private void Start(){
        unmutevalueD = 0;
        unmutevalueM = 0;
    }

    public void mutingHandler() {
      // A slider already at zero when muted stores zero, so the next call mutes it again instead
      // of restoring it.
      if (unmutevalueM > 0) {
        musicSlider.value = unmutevalueM;
        unmutevalueM = 0;
      } else {
        unmutevalueM = musicSlider.value;
        musicSlider.value = 0;
        

      }
      if (unmutevalueD > 0) {
        diceSlider.value = unmutevalueD;
        unmutevalueD = 0;
      } else {
        unmutevalueD = diceSlider.value;
        diceSlider.value = 0;
      }
    }


}

using UnityEngine;
using UnityEngine.UI;

public class adjustVolume : MonoBehaviour
{
    public Slider volValue;
    public AudioSource music;
    // Start is called before the first frame update
    void Start()
    {
        // Sets the music volume from the slider once at start, so both agree before any change
        // event fires.
        music.volume = volValue.value;
       
       volValue.onValueChanged.AddListener(delegate{
           music.volume = volValue.value;
       });
    }

    // Update is called once per frame
    void Update()
    {

    }

    
}

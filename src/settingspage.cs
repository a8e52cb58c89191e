/*
 * Switches a screen between its normal view and a settings view by setting two lists of objects
 * active in opposite ways. The settings button shows the settings objects and hides the others,
 * and the back button does the reverse. Start applies the normal view before any click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class settingspage : MonoBehaviour
{
    public Button settingsButton;
    public Button back;
    public List<GameObject> nonSettings;
    public List<GameObject> settings;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("turning off settings");
        turnOffSettings();
        settingsButton.onClick.AddListener(() => {
            turnOnSettings();
        });
        back.onClick.AddListener(() => {
            turnOffSettings();
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void turnOnSettings(){
        for(int i = 0; i < nonSettings.Count; i++){
            nonSettings[i].SetActive(false);
        }
        for(int i = 0; i < settings.Count; i++){
            settings[i].SetActive(true);
        }
    }
    private void turnOffSettings(){
        for(int i = 0; i < nonSettings.Count; i++){
            nonSettings[i].SetActive(true);
        }
        for(int i = 0; i < settings.Count; i++){
            settings[i].SetActive(false);
        }
    }
}

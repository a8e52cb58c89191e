using UnityEngine;
using UnityEngine.InputSystem;

public class mainMenuinputControls : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }    

    /// <summary>
    /// Esc toggles fullscreen from the main menu.
    /// </summary>
    private void OnEsc(InputValue input){
        Debug.Log("escapping");
        Screen.fullScreen = !Screen.fullScreen;
    }
}

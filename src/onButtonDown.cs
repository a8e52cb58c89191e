using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays a click sound as the pointer goes down, before release.
/// </summary>
public class onButtonDown : MonoBehaviour, IPointerDownHandler
{
    public AudioSource selected;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Called by the event system on press.
    /// </summary>
    public void OnPointerDown(PointerEventData datainfo){
        Debug.Log("Clicked!");
        selected.Play();
    }
}

using UnityEngine;

/// <summary>
/// Marker placed on one face of a die; its value is the number shown when that face is on top.
/// </summary>
public class dieValue : MonoBehaviour
{
    public int value;
    public string tagged;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

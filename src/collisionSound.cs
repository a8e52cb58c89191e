/*
 * Plays a collision sound whose loudness follows this body's current speed relative to the fastest
 * speed it has reached so far. The result is scaled by the dice volume saved as JSON in
 * diceVolume.dat under the persistent data path, and position selects the AudioSource in colSound.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class collisionSound : MonoBehaviour
{
    Rigidbody rb;
    public int position;
    public List<AudioSource> colSound;
    float maxVelocity;
    float currVolume;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        LoadData();
    }

    void OnCollisionEnter(Collision collision) {
        Debug.Log("Playing sound");
        // Example: speed 2 with a top speed of 10 and a saved volume of 0.5 gives (2 / 10 × 10) ×
        // 0.5 = 1.
        colSound[position].volume = ((rb.velocity.magnitude/maxVelocity) * 10)*currVolume;
        colSound[position].Play();
    }

    // Update is called once per frame
    void Update()
    {
        if(maxVelocity < rb.velocity.magnitude)
            maxVelocity = rb.velocity.magnitude;
    } 

    private void LoadData(){
        volumeControl vc = new volumeControl();

        // With no file, currVolume keeps its default of 0, so collisions play silently.
        if(File.Exists(Application.persistentDataPath + "/diceVolume.dat")){
            vc = JsonUtility.FromJson<volumeControl>(File.ReadAllText(Application.persistentDataPath + "/diceVolume.dat"));
            currVolume = vc.volume;
        }
    }
}

//Only lets the saved volume settings be read back from disk
public class volumeBinder : SerializationBinder {
    /// <summary>
    /// Resolves only the full name of volumeControl; any other type in the stream raises
    /// SerializationException.
    /// </summary>
    public override System.Type BindToType(string assemblyName, string typeName){
        if(typeName == typeof(volumeControl).FullName)
            return typeof(volumeControl);
        throw new SerializationException("Unexpected type in volume file: " + typeName);
    }
}

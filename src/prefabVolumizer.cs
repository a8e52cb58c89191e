using UnityEngine;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Keeps one audio source at the saved dice volume.
/// </summary>
public class prefabVolumizer : MonoBehaviour {
    

    public AudioSource sound;
    // Start is called before the first frame update
    void Start()
    {
        LoadData();
    }

    // Update is called once per frame
    void Update()
    {
        // Rereads the file every frame, so a volume saved elsewhere applies at once.
        LoadData();
    }

    private void LoadData(){
        volumeControl vc = new volumeControl();

        if(File.Exists(Application.persistentDataPath + "/diceVolume.dat")){
            vc = JsonUtility.FromJson<volumeControl>(File.ReadAllText(Application.persistentDataPath + "/diceVolume.dat"));
            sound.volume = vc.volume;
        }
    }
}

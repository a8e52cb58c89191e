/*
 * Persists one slider's volume as JSON in a file named after volumeType, loading it at start and
 * saving on every slider change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class volumeSaver : MonoBehaviour
{
    private float stored;

    public Slider vol;

    public string volumeType;

    // Start is called before the first frame update
    void Start()
    {
        // Loading before adding the listener means setting vol.value here doesn't write the file
        // back.
        LoadData();
        vol.onValueChanged.AddListener((i) =>
        {
            stored = vol.value;
            SaveData();
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    void LoadData()
    {
        volumeControl data = new volumeControl();
        // A missing file, one that throws ArgumentException or one that parses to null leaves the
        // slider at its scene value.
        if (File.Exists(Application.persistentDataPath + "/" + volumeType + "Volume.dat"))
        {
            try
            {
                data = JsonUtility.FromJson<volumeControl>(File.ReadAllText(Application.persistentDataPath + "/" + volumeType + "Volume.dat"));
            }
            catch (System.ArgumentException)
            {
                return;
            }
            if (data == null)
            {
                return;
            }

            stored = data.volume;
            vol.value = stored;
        }
    }



    public void SaveData()
    {
        volumeControl data = new volumeControl();
        data.volume = stored;

        File.WriteAllText(Application.persistentDataPath + "/" + volumeType + "Volume.dat", JsonUtility.ToJson(data));
    }
}

/// <summary>
/// JsonUtility needs this serializable shape with a public field.
/// </summary>
[System.Serializable]
public class volumeControl
{
    public float volume;
}

using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class resetScores : MonoBehaviour
{
    public string type;
    public Button resetter;
    // Start is called before the first frame update
    void Start()
    {
        resetter.onClick.AddListener(() => {
            reset();
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Deletes the saved list for one mode; type must match the mode string used as the file name.
    /// </summary>
    private void reset(){
        File.Delete(Application.persistentDataPath + "/" + type + ".dat");
    }
}

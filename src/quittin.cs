using UnityEngine;
using UnityEngine.UI;

public class quittin : MonoBehaviour
{
   public Button q;
    // Start is called before the first frame update
    void Start()
    {
        q.onClick.AddListener(() => {
            quit();
        });
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Application.Quit has no effect in the editor.
    /// </summary>
    private void quit(){
        Application.Quit();
    }
}

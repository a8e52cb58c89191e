using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class scoreBoard : MonoBehaviour
{
    public TextMeshProUGUI pName;
    public TextMeshProUGUI score;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void setInfo(string pname, string pscore){
        pName.text = pname;
        // A failed score is Infinity, and float.ToString gives "Infinity", which is shown here as
        // N/A.
        if(pscore == "Infinity"){
            score.text = "N/A";
            return;
        }
        score.text = pscore;
    }
}

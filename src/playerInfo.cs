/*
 * One player's row on the setup screen. Listeners copy the typed name, the Human choice and the
 * die material into public fields as the controls change; the last die option means a random
 * material. Every 0.3 seconds Update makes that last option take on other options' labels and row
 * sprites, so it looks like a random pick. showErr flags a missing name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerInfo : MonoBehaviour
{
    public Button deleteThis;
    public InputField inputtedName;
    public string playerName;
    public Dropdown comphu;
    public Dropdown dieChoice;
    public bool human;
    public Material dieLook;
    public List<Material> options; 
    public int optionChosen;
    public AudioSource selected;

    private float timer;
    private float waitTime=0.3f;
    // Start is called before the first frame update
    void Start()
    {
        human = true;
        dieLook = options[0];
        deleteThis.onClick.AddListener(()=>{
            delete();
        });

        inputtedName.onValueChanged.AddListener(delegate{
            changes(ref playerName);
        });

        comphu.onValueChanged.AddListener(delegate{
            dropdownchanger(ref human);
        });

        dieChoice.onValueChanged.AddListener(delegate{
            diceDropDown(ref dieLook);
        });
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if(timer < waitTime)
            return;
        timer = 0;
        // Range(0, Count - 1) excludes the last entry, so the label copies a real option: index 0
        // to 2 when there are four entries.
        if(dieChoice.value == dieChoice.options.Count-1){
            dieChoice.options[dieChoice.options.Count-1] =
                dieChoice.options[Random.Range(0,dieChoice.options.Count-1)];
            dieChoice.RefreshShownValue();
        }
        if(dieChoice.transform.childCount > 2){
            // Copies the image sprite of a random row, from index 1 up to the second-to-last under
            // that child, onto the last row.
            int randomNumber = Random.Range(1,dieChoice.transform.GetChild(2).GetChild(0).GetChild(0).childCount-1);
            dieChoice.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(dieChoice.transform.GetChild(2).GetChild(0).GetChild(0).childCount-1).GetChild(1).GetComponent<Image>().sprite = 
            dieChoice.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(randomNumber).GetChild(1).GetComponent<Image>().sprite;
        }
        
    }

    void delete(){
        Destroy(this.gameObject,0.0f);
    }

    void changes(ref string pN){
        // Typing clears the red tint set by showErr.
        inputtedName.GetComponent<Image>().color = Color.white;
        pN = inputtedName.text;
    }

    void dropdownchanger(ref bool value){
        int index = comphu.value;
        // Any option text other than exactly "Human" counts as not human.
        if(comphu.options[index].text == "Human"){
            value = true;
        }else{
            value = false;
        }
    }

    void diceDropDown(ref Material val){
        int index = dieChoice.value;
        if(index == dieChoice.options.Count-1){
            Debug.Log("Assigning Random");
            // With four entries the random pick is 0 to 2, so options needs a material for every
            // entry except the last.
            optionChosen = Random.Range(0,index);
            val = options[optionChosen];
        }else{
            val = options[index];
            optionChosen = index;
        }
    }

    public void showErr(){
        inputtedName.GetComponent<Image>().color = new Color(1.0f,0.4f,0.4f,0.895f);
        inputtedName.placeholder.GetComponent<Text>().text = "Needs a Name";
    }
}

/*
 * Shows a random face from the shared face set on this object's Image. It picks again when the set
 * changes and every 0.3 seconds while its Button is interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class randomSprite : MonoBehaviour
{
    public values vvv;
    private float waitTime = 0.3f;
    private float timer;
    void Start(){
        assign();
    }
    
    void Update()
    {
        if(vvv.changed()){
            assign();
            vvv.done();
        }
        timer += Time.deltaTime;
        if(timer >= waitTime){
            timer = 0;
            if(this.GetComponent<Button>().interactable == true){
                assign();
            }
        }
        
    }
    private void assign(){
        // Random.Range with ints excludes 6, so one of the first six sprites in chosen is picked.
        this.GetComponent<Image>().sprite = vvv.chosen[Random.Range(0,6)];
    }
}

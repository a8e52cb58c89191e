/*
 * A physical die that reports its rolled number. Once it has hit something not tagged "piece", it
 * waits until both its linear and angular speed are exactly zero. It then takes the value of
 * whichever of its six face markers (f1 to f6) sits highest in world space. Until that first rest,
 * value stays -1.
 */
using UnityEngine;

public class Dice : MonoBehaviour
{
    Rigidbody rb;
    public int value;
    public dieValue f1, f2, f3, f4, f5, f6;
    public bool keep;
    public bool onfloor;

    // Start is called before the first frame update
    void Start(){
        keep = false;
        rb =  GetComponent<Rigidbody>();
        value = -1;
        onfloor = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(onfloor){
            // Exact zero checks mean a die that is still rocking, even slightly, keeps its
            // previous value. The value is read again on every still frame.
            if(rb.velocity.magnitude == 0){
                if(rb.angularVelocity.magnitude == 0){
                    value = calcValue();
                }
            }
        }
    }

    void OnCollisionEnter(Collision collision) {
        
        if (collision.gameObject.tag == "piece") {
            Debug.Log("Pieces");
        } else {
            onfloor = true;
        }
    }

    void OnCollisionExit(Collision collision) {
    }

    /// <summary>
    /// Picks the face with the greatest world y. Ties keep the earlier face because the comparison
    /// is strict, so if f1 and f3 are level at the top, f1 wins.
    /// </summary>
    int calcValue(){
        dieValue top = f1;
        if(f2.transform.position.y > top.transform.position.y)
            top = f2;
        if(f3.transform.position.y > top.transform.position.y)
            top = f3;
        if(f4.transform.position.y > top.transform.position.y)
            top = f4;
        if(f5.transform.position.y > top.transform.position.y)
            top = f5;
        if(f6.transform.position.y > top.transform.position.y)
            top = f6;
        return top.value;
    }

    /// <summary>
    /// Mirror of calcValue that returns the lowest face object itself, with the same earlier-face
    /// tie rule.
    /// </summary>
    dieValue lowestFace(){
        dieValue bottom = f1;
        if(f2.transform.position.y < bottom.transform.position.y)
            bottom = f2;
        if(f3.transform.position.y < bottom.transform.position.y)
            bottom = f3;
        if(f4.transform.position.y < bottom.transform.position.y)
            bottom = f4;
        if(f5.transform.position.y < bottom.transform.position.y)
            bottom = f5;
        if(f6.transform.position.y < bottom.transform.position.y)
            bottom = f6;
        return bottom;
    }

    public void delete(){
        Destroy(this.gameObject, 0.0f);
    }

    public void stopMovement(){
    }
}

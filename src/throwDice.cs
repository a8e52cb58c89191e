/*
 * Spawns dice from a prefab with a random drop point and spin, and tracks the Dice components in
 * the scene so they can be cleared or checked. Each toss overload drops num copies, then rebuilds
 * rolled from a scene-wide search, so dice kept from earlier throws are tracked along with the new
 * ones. Update prunes entries whose objects were destroyed. eraseSome and reset remove dice
 * through their own delete call, and allValued tells whether every tracked die reports a face
 * value from 1 to 6.
 */
using System.Collections.Generic;
using UnityEngine;

public class throwDice : MonoBehaviour
{
    public GameObject dice;
    public List<Dice> rolled;
    void Start()
    {
        rolled = new List<Dice>();
    }

    // Update is called once per frame
    void Update()
    {
        // Walks backwards so RemoveAt never shifts an index still to be visited; destroyed Unity
        // objects compare equal to null.
        for (int i = rolled.Count - 1; i > -1; i--)
        {
            if (rolled[i] == null)
            {
                rolled.RemoveAt(i);
            }
        }
    }

    public void toss(int num)
    {
        for (int i = 0; i < num; i++)
        {
            Quaternion rot = Random.rotation;
            // Drop point is 10 units up, at a random x and z from -6 to 7.
            Vector3 pos = new Vector3(Random.Range(-6f, 7f), 10f, Random.Range(-6f, 7f));
            GameObject die = Instantiate(dice, pos, rot);
            // Each spin axis gets a random rate from -1000 to 1000.
            Vector3 rand = new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f));
            die.GetComponent<Rigidbody>().angularVelocity = rand;

        }
        for (int i = rolled.Count - 1; i > -1; i--)
        {
            rolled.RemoveAt(i);
        }
        // Finds every active Dice in the scene, including ones just instantiated and any left over
        // from earlier throws.
        rolled.AddRange(FindObjectsOfType<Dice>());
    }
    public void toss(int num, Material look)
    {
        for (int i = 0; i < num; i++)
        {
            Quaternion rot = Random.rotation;
            Vector3 pos = new Vector3(Random.Range(-6f, 7f), 10f, Random.Range(-6f, 7f));
            GameObject die = Instantiate(dice, pos, rot);
            Vector3 rand = new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f));
            die.GetComponent<Rigidbody>().angularVelocity = rand;
            die.GetComponent<MeshRenderer>().material = look;
        }
        for (int i = rolled.Count - 1; i > -1; i--)
        {
            rolled.RemoveAt(i);
        }
        rolled.AddRange(FindObjectsOfType<Dice>());
    }

    public void toss(int num, Material look, int soundIndex)
    {
        for (int i = 0; i < num; i++)
        {
            Quaternion rot = Random.rotation;
            Vector3 pos = new Vector3(Random.Range(-6f, 7f), 10f, Random.Range(-6f, 7f));
            GameObject die = Instantiate(dice, pos, rot);
            Vector3 rand = new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f));
            die.GetComponent<Rigidbody>().angularVelocity = rand;
            die.GetComponent<MeshRenderer>().material = look;
            die.GetComponent<collisionSound>().position = soundIndex;
        }
        for (int i = rolled.Count - 1; i > -1; i--)
        {
            rolled.RemoveAt(i);
        }
        rolled.AddRange(FindObjectsOfType<Dice>());
    }

    public void eraseSome()
    {
        for (int i = rolled.Count - 1; i > -1; i--)
        {
            if (!rolled[i].keep)
            {
                rolled[i].delete();
                rolled.RemoveAt(i);
            }
        }
    }
    public void reset()
    {
        for (int i = rolled.Count - 1; i > -1; i--)
        {
            rolled[i].delete();
            rolled.RemoveAt(i);
        }
    }
    public bool allValued()
    {
        for (int i = 0; i < rolled.Count; i++)
        {
            // An empty list falls through and returns true.
            if (rolled[i].value < 1 || rolled[i].value > 6)
            {
                return false;
            }
        }
        return true;
    }
}

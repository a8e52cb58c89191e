/*
 * Builds the player setup screen: a button adds player entries under holder, and each frame Update
 * stacks them in a column, sizes holder to fit and enables mode buttons by player count. Each mode
 * button stores its mode name on pp and starts a game. Starting a game reads every playerInfo in
 * the scene, refuses to start if any name is empty, copies the entries into pp and loads the next
 * scene with pp kept alive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class viewArea : MonoBehaviour
{
    public GameObject holder;
    public playerInfo playerPrefab;

    public Button spawnMore, classic, elimination, grandprix, reverse;

    int nextX, nextY;
    public playerList pp;
    public List<GameObject> players;

    const int sizeOfPlayers = 30;
    // Start is called before the first frame update
    void Start()
    {
        nextX = 275;
        nextY = -50;
        spawn();
        spawnMore.onClick.AddListener(() =>
        {
            spawn();
        });

        classic.onClick.AddListener(() =>
        {
            pp.mode = "classic";
            Debug.Log("classic:");
            newGame();
        });
        elimination.onClick.AddListener(() =>
        {
            pp.mode = "elimination";
            newGame();
        });
        grandprix.onClick.AddListener(() =>
        {
            pp.mode = "grand prix";
            newGame();
        });
        reverse.onClick.AddListener(() =>
        {
            pp.mode = "reverse";
            newGame();
        });
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 size = new Vector2(0, 10);
        for (int i = players.Count - 1; i > -1; i--)
        {
            if (players[i] == null)
            {
                players.RemoveAt(i);
            }
        }
        // Rows start at (275, -50) and step down 30 each; with three players they sit at y -50,
        // -80 and -110, and holder grows to height 100.
        Vector3 pos = new Vector3(nextX, nextY);
        for (int i = 0; i < players.Count; i++)
        {
            players[i].transform.localPosition = pos;
            pos.y -= sizeOfPlayers;
            size.y += sizeOfPlayers;
        }
        holder.GetComponent<RectTransform>().sizeDelta = size;

        // Classic and reverse need one player; elimination and grand prix need at least two.
        if (players.Count == 0)
        {
            classic.interactable = false;
            reverse.interactable = false;
        }
        else
        {
            classic.interactable = true;
            reverse.interactable = true;
        }
        if (players.Count < 2)
        {
            elimination.interactable = false;
            grandprix.interactable = false;
        }
        else
        {
            elimination.interactable = true;
            grandprix.interactable = true;
        }
    }

    void spawn()
    {
        GameObject newPlayer = Instantiate(playerPrefab.gameObject, holder.transform, false);
        players.Add(newPlayer);
    }

    void newGame()
    {
        List<playerInfo> temp = new List<playerInfo>();
        temp.AddRange(FindObjectsOfType<playerInfo>());
        bool badName = false;
        for (int i = temp.Count - 1; i > -1; i--)
        {
            if (temp[i].playerName == "")
            {
                temp[i].showErr();
                badName = true;
            }
        }
        // Aborting before any addValues call leaves pp untouched when a name is missing.
        if (badName)
        {
            return;
        }
        for (int i = temp.Count - 1; i > -1; i--)
        {
            pp.addValues(temp[i].playerName, temp[i].human, temp[i].dieLook, temp[i].optionChosen);
        }
        // Keeps pp's object alive through the scene load so the new scene can read the players and
        // mode.
        DontDestroyOnLoad(pp);
        SceneManager.LoadScene("psycho");
    }
}

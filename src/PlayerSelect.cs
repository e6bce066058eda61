/*
 * Character selection. Update spawns the prefab at index i at a scene object named Player whenever
 * no instance exists. Next and Previous wrap the index and destroy the current instance, so the
 * following Update spawns the new one. Select carries the chosen instance into the first level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerSelect : MonoBehaviour
{
    GameObject player;
    int i;
    public GameObject[] players;
    public Button next, previous, select;

    void Start()
    {
        i = 0;
        // Fresh events replace the buttons' existing listeners, leaving only the ones added here.
        next.onClick = new Button.ButtonClickedEvent();
        previous.onClick = new Button.ButtonClickedEvent();
        select.onClick = new Button.ButtonClickedEvent();

        next.onClick.AddListener(()=> Next());
        previous.onClick.AddListener(()=> Previous());
        select.onClick.AddListener(()=> Select());

    }
    void Update()
    {
        if (!player){
            player = GameObject.Find("Player");
            player = Instantiate(players[i], player.transform.position, player.transform.rotation);
        }
    }

    void Next(){
        i++;
        if (i >= players.Length){
            i = 0;
        }
        Destroy(player);
    }
    void Previous(){
        i--;
        if (i < 0){
            i = players.Length - 1; 
        }
        Destroy(player);
    }
    void Select(){
        SceneManager.LoadScene("Fase 1", LoadSceneMode.Single);
        DontDestroyOnLoad(player);
        player.transform.position = new Vector3(0, 2, 0);
        player.name = "Player";
    }
}

using UnityEngine;
using UnityEngine.UI;
public class HealthBar : MonoBehaviour

{
    public Sprite[] bar;
    public Image HealthBarUI;
    private mininimPlayer player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<mininimPlayer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Health is used directly as an index, so bar needs at least health + 1 sprites and health
        // must never go negative.
        HealthBarUI.sprite = bar[player.health];
    }
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PassarDeFase3 : MonoBehaviour
{
    public Text TextoGUI;
    public int MudaText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        FunctionPassarDeFase();
    }

    void FunctionPassarDeFase(){
        TextoGUI.text = "Mudas: " + MudaText.ToString() + " / 5";
        // This counts down, so MudaText must start at 5 in the inspector, or it reaches 0 at once
        // or never.
        if(MudaText == 0){
            SceneManager.LoadScene("Creditos");
        }
    }

    void OnTriggerEnter2D(Collider2D Colisor)
    {
        if(Colisor.gameObject.tag == "Coletavel"){
            MudaText -= 1;
        }
    }

}

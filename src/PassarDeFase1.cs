using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PassarDeFase1 : MonoBehaviour
{
    public Text TextoGUI;
    public int lixoText;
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
         TextoGUI.text = "Lixo: " + lixoText.ToString() + " / 30";
        // Thirty collectibles load "Fase 2", which must be present in the build settings.
        if(lixoText >= 30){
            SceneManager.LoadScene("Fase 2");
        }
    }
     void OnTriggerEnter2D(Collider2D Colisor)
    {
        if(Colisor.gameObject.tag == "Coletavel"){
            // This object must touch collectibles itself; the player destroys them when it touches
            // them.
            lixoText += 1;
        }
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PassarDeFase2 : MonoBehaviour
{
    public Text TextoGUI;
    public int fotinhaText;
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
        TextoGUI.text = "Fotos: " + fotinhaText.ToString() + " / 20";
        // Twenty photos load "Fase 3", which must be present in the build settings.
        if(fotinhaText >= 20){
            SceneManager.LoadScene("Fase 3");
        }
    }

     void OnTriggerEnter2D(Collider2D Colisor)
    {
        if(Colisor.gameObject.tag == "Coletavel"){
            fotinhaText += 1;
        }
        
    }
}

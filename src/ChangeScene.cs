/*
 * Loads a named scene after a half-second delay through a coroutine, or quits the application.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

using UnityEngine.UI;



public class ChangeScene : MonoBehaviour

{



    public string nomeDaCena;

    private AudioSource soundFX;



    public void LoadScene(string name)

    {

        nomeDaCena = name;

        StartCoroutine("ChangeS");

    }



    IEnumerator ChangeS ()

    {

        // WaitForSeconds counts scaled time, so the load depends on Time.timeScale.
        yield return new WaitForSeconds(0.5f);



        SceneManager.LoadScene(nomeDaCena);



    }

    public void Sair()
    {
        Application.Quit();
    }
}

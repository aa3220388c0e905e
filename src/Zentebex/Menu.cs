/*
 * Scene entry points: startGame loads Scene0 and quitGame closes the application, which does
 * nothing in the editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Menu : MonoBehaviour
{
    public void startGame(){
        Debug.Log("start game");

        SceneManager.LoadScene("Scene0");
    }

    public void quitGame(){
        Debug.Log("quit game");
        Application.Quit();
    }
}

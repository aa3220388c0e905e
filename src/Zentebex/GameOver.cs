/*
 * Ends the round when either player touches this trigger: it shows both panels and raises
 * gameOver. MovesJ1 and MovesJ2 poll that flag through GetGameOver every frame to freeze both
 * players, and R then loads the Credit scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class GameOver : MonoBehaviour
{
     public bool gameOver;

    public GameObject GameOverPanel;
    public GameObject VictSci;

    void Awake()
    {
        GameOverPanel.SetActive(false);
        VictSci.SetActive(false);
        gameOver = false;
    }
    


    // Update is called once per frame
    void Update()
    {
        // R does nothing until a player has been caught.
        if (Input.GetKeyDown(KeyCode.R))
        {
            if (gameOver)
            {
                Debug.Log("On recommence");
                VictSci.SetActive(false);
                GameOverPanel.SetActive(false);

                SceneManager.LoadScene("Credit");
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name=="J1Ame" || coll.gameObject.name == "J2Scientifique")
        {
            Debug.Log("Attrapé!");
            VictSci.SetActive(true);
            GameOverPanel.SetActive(true);
            gameOver = true;
        }
    }

    void Loop()
    {
        VideoPlayer video = VictSci.GetComponent<VideoPlayer>();
        if(!video.isPlaying)
        {
            Restart();
        }
        else{
            Loop();
        }
    }

    void Restart()
    {
        VictSci.SetActive(false);

        SceneManager.LoadScene("Scene0");
    }

    /// <summary>
    /// Polled every frame by both movement scripts. It stays false until a player enters the
    /// trigger and is set back to false only when Awake runs in a newly loaded scene.
    /// </summary>
    public bool GetGameOver()
    {
        return gameOver;
    }
}

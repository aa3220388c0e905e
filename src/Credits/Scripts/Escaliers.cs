/*
 * Acts as a level's exit trigger. In Scene0 it waits until both players have reached it and then
 * loads a random scene. In any other scene, J1Ame reaching it shows the victory panel, and R then
 * loads the Credit scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Escaliers : MonoBehaviour
{
    private string sceneName;
    private Scene currentScene; 

    private bool Victoire;
    public GameObject GameOverPanel;
    public GameObject VictAme;
    private bool J1Ready;
    private bool J2Ready;

    private int random_scene;

    // Start is called before the first frame update
    void Start()
    {
        currentScene = SceneManager.GetActiveScene();
        sceneName = currentScene.name;
        J1Ready = false;
        J2Ready = false;
    }

    /// <summary>
    /// Awake runs before Start, so both panels are hidden before the first frame.
    /// </summary>
    void Awake()
    {
        GameOverPanel.SetActive(false);
        VictAme.SetActive(false);
        Victoire = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            if (Victoire)
            {
                Debug.Log("On recommence");
                GameOverPanel.SetActive(false);
                VictAme.SetActive(false);

                SceneManager.LoadScene("Credit");
            }
        }

        // && binds tighter than ||, so P alone also triggers the load. Integer Random.Range
        // excludes its upper bound, so this gives build index 2, 3 or 4.
        if(J1Ready==true && J2Ready==true ||Input.GetKeyDown(KeyCode.P))
        {
            random_scene = Random.Range(2,5);
            SceneManager.LoadScene(random_scene);
        }
        
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name=="J1Ame")
        {
            if (sceneName == "Scene0")
            {
                J1Ready=true;
            }
            else{
                Debug.Log("pouet");
                GameOverPanel.SetActive(false);
                Victoire = true;
                VictAme.SetActive(true);
            }
            
        }

        if (coll.gameObject.name=="J2Scientifique" && sceneName == "Scene0")
        {
            J2Ready = true; 
        }
        
    }

}

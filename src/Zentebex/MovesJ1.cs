/*
 * Moves the J1Ame character with the arrow keys and gives it a dash on several other keys. It
 * polls the shared GameOver each frame and holds the body still once the round is over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovesJ1 : MonoBehaviour
{
    public float speed = 1.5f;

    public bool GameIsOver;
    public GameOver gameOver;

    /// <summary>
    /// Last facing direction. At most one flag is true, and all start false, so no idle animation
    /// plays before the first move.
    /// </summary>
    public bool Face;
    public bool Back;
    public bool Right;
    public bool Left;

    /// <summary>
    /// A dash needs both this flag (cleared during the 8 s cooldown) and inDash false (true during
    /// the 0.1 s burst).
    /// </summary>
    public bool dash;
    private bool inDash;

    private Animator m_Animator;
    // Start is called before the first frame update
    void Start()
    {
        m_Animator = gameObject.GetComponent<Animator>();
        dash = true;
        inDash = false;
    }

    // Update is called once per frame

    void Update()
    {
        GameIsOver = gameOver.GetGameOver();
        if(!GameIsOver)
        {
            //Moving left
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                // Velocity is set only on the key-down frame and stays while the key is held,
                // because nothing changes it until all arrows are released. The Vector3 converts
                // to Vector2, dropping z.
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(-8,0,0);
                m_Animator.Play("AmeLeft");
                Left = true;
                Right = false;
                Face = false;
                Back = false;
                
            }

            //Moving right
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(8,0,0);
                m_Animator.Play("AmeRight");
                Left=false;
                Right=true;
                Face=false;
                Back=false;
            }

            //Moving up
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0,8,0);
                m_Animator.Play("AmeBack");
                Left=false;
                Right=false;
                Face=false;
                Back=true;

            }

            //Moving down
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0,-8,0);
                m_Animator.Play("AmeFace");
                Left=false;
                Right=false;
                Face=true;
                Back=false;

            }
            //Stops
            else if(!Input.GetKey(KeyCode.DownArrow) 
            && !Input.GetKey(KeyCode.UpArrow) 
            && !Input.GetKey(KeyCode.RightArrow)
            && !Input.GetKey(KeyCode.LeftArrow))
            {
                // Reached only when no arrow is held and none was pressed this frame; the idle
                // clip follows the last direction.
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0,0,0);

                if(Right)
                {
                    m_Animator.Play("AmeIdleRight");
                }
                if(Left){
                    m_Animator.Play("AmeIdleLeft");
                }
                if(Back)
                {
                     m_Animator.Play("AmeIdleBack");
                }
                if(Face)
                {
                    m_Animator.Play("AmeIdleFace");
                }
            
            }

            else if(Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Keypad0) || Input.GetKey(KeyCode.KeypadEnter) ||
            Input.GetKey(KeyCode.KeypadPeriod) || Input.GetKey(KeyCode.RightControl))
            {
                // This branch sits after the stop branch, so a dash happens only while an arrow is
                // held but not freshly pressed, that is, while already moving.
                if(dash && !inDash)
                {
                    StartCoroutine(DashTime());
                    StartCoroutine(LateCall());
                }
            }

        }
        else
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0,0,0);
        }
        
    }

    /// <summary>
    /// Cooldown: greys the sprite and blocks dashing for 8 seconds, then restores white.
    /// </summary>
    IEnumerator LateCall()
    {
        dash = false;
        gameObject.GetComponent<SpriteRenderer>().color = Color.grey;
        yield return new WaitForSeconds(8);
        dash = true;
        gameObject.GetComponent<SpriteRenderer>().color = Color.white;
        Debug.Log("Tu peux dasher!");
    }

    IEnumerator DashTime()
    {
        inDash = true;
        Debug.Log("Dash!");
        // Boosts the velocity for 0.1 s and then scales it by 0.2, so 8 becomes 40 and then 8
        // again. If the velocity changed in the meantime, for example to 0 on key release, the
        // scaled value follows that change instead.
        gameObject.GetComponent<Rigidbody2D>().velocity = gameObject.GetComponent<Rigidbody2D>().velocity*5;
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<Rigidbody2D>().velocity = gameObject.GetComponent<Rigidbody2D>().velocity*0.2f;
        inDash = false;
    }
}

/*
 * Moves the J2Scientifique character with Z, Q, S and D at speed 9, with no dash, using the same
 * per-frame scheme as MovesJ1. It freezes the character once GameOver reports the round as over.
 */
using UnityEngine;

public class MovesJ2 : MonoBehaviour
{
    public bool GameIsOver;
    /// <summary>
    /// Facing flags, kept mutually exclusive by each key branch.
    /// </summary>
    public bool Face;
    public bool Back;
    public bool Right;
    public bool Left;

    public GameOver gameOver;

    public float speed;

    private Animator m_Animator;

    // Start is called before the first frame update
    void Start()
    {
        m_Animator = gameObject.GetComponent<Animator>();
    }

    void Update()
    {
        // Polled every frame; while it is true, the body's velocity is zeroed each frame.
        GameIsOver = gameOver.GetGameOver();
        if(!GameIsOver)
        {
                    //Moving left
            if (Input.GetKeyDown(KeyCode.Q))
            {
                // Z, Q, S and D form the movement cross on an AZERTY layout. Velocity is set once
                // on key-down and persists while the key is held.
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(-9,0,0);
                m_Animator.Play("SciLeft");
                Left = true;
                Right = false;
                Face = false;
                Back = false;
                
            }

            //Moving right
            else if (Input.GetKeyDown(KeyCode.D))
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(9,0,0);
                m_Animator.Play("SciRight");
                Left=false;
                Right=true;
                Face=false;
                Back=false;
            }

            //Moving up
            else if (Input.GetKeyDown(KeyCode.Z))
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0,9,0);
                m_Animator.Play("SciBack");
                Left=false;
                Right=false;
                Face=false;
                Back=true;
            }

            //Moving down
            else if (Input.GetKeyDown(KeyCode.S))
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0,-9,0);
                m_Animator.Play("SciFace");
                Left=false;
                Right=false;
                Face=true;
                Back=false;
            }
            //Stops
            else if(!Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.Z) && !Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.Q))
            {
                // Runs only when none of the four keys is held and none was pressed this frame. It
                // zeroes velocity and plays the idle clip for the last direction, or none if no
                // key has been pressed yet.
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0,0,0);

                if(Right)
                {
                    m_Animator.Play("SciIdleRight");
                }
                if(Left){
                    m_Animator.Play("SciIdleLeft");
                }
                if(Back)
                {
                     m_Animator.Play("SciIdleBack");
                }
                if(Face)
                {
                    m_Animator.Play("SciIdleFace");
                }
            
            }
            
        }
        else
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0,0,0);
        }
        
    }
}

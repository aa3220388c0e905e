/*
 * A switch that toggles a set of doors when either player steps on it. Each entry flips the on/off
 * sprite and swaps every listed door's sprite by name, with a sound. Another toggle needs a player
 * to leave the trigger first.
 */
using UnityEngine;

public class Interrupteur : MonoBehaviour
{
    public bool ButtonActivation;
    /// <summary>
    /// Debounce flag: set on entry and cleared on exit, so standing on the switch toggles it only
    /// once.
    /// </summary>
    private bool ButtonReset;

    public bool isGrossePorte;
    public GameObject[] PortesAInverser;

    public Sprite[] portes;

    public AudioClip[] SfxSwitch;
    private AudioSource sfx_source ;
    private int sfx_index;

    public AudioClip[] SfxDoor;


    //Determination boutons on & off
    public SpriteRenderer spriteRenderer;
    public Sprite spriteOff;
    public Sprite spriteOn;


    
    void Awake()
    {
        ButtonActivation = false;
        ButtonReset = false;
        sfx_source = GetComponent<AudioSource>();
        // Replaces any renderer assigned in the inspector with this object's own.
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if((coll.gameObject.name=="J1Ame" || coll.gameObject.name == "J2Scientifique") && ButtonReset == false)
        {
            ButtonReset = true;
            ButtonActivation = !ButtonActivation;
            // Both branches invert the doors, so every press flips them; only the switch sprite
            // depends on the new state.
            if (ButtonActivation == true)
            {
                spriteRenderer.sprite = spriteOn;
                InvertDoors(PortesAInverser);
            }
            else
            {
                spriteRenderer.sprite = spriteOff;
                InvertDoors(PortesAInverser);
            }
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        // Either player leaving clears the flag, even if the other player is still on the switch.
        if((coll.gameObject.name=="J1Ame" || coll.gameObject.name == "J2Scientifique") && ButtonReset == true)
        {
            ButtonReset = false;
        }
    }

    void InvertDoors(GameObject[] PortesAInverser)
    {
        if (!isGrossePorte)
        {
            // Integer Random.Range excludes the maximum, so the index runs from 0 to Length - 1.
            sfx_index = Random.Range(0,SfxSwitch.Length);
            sfx_source.clip = SfxSwitch[sfx_index];
            sfx_source.Play();
            // Each small door maps by its current sprite name to portes[0] to [3], and other names
            // are left unchanged. PorteSci reads the resulting sprite name to decide whether
            // J2Scientifique may pass.
            for(int i=0;i<PortesAInverser.Length;i++)
            {
                var myRenderer = PortesAInverser[i].GetComponent<SpriteRenderer>();
                if(myRenderer.sprite.name=="PorteSci")
                {
                    myRenderer.sprite = portes[0];
                    
                }
                else if(myRenderer.sprite.name=="PorteSciV")
                {
                    myRenderer.sprite = portes[1];
                }
                else if(myRenderer.sprite.name=="PorteAme")
                {
                    myRenderer.sprite = portes[2];
                }
                else if(myRenderer.sprite.name=="PorteAmeV")
                {
                    myRenderer.sprite =portes[3];
                }
            }
        }

        else
        {
            // Big doors use portes[4] to [7] and need two SfxDoor clips. With several matching
            // doors, each Play restarts the single source, so only the last door's clip is heard.
            for(int i=0;i<PortesAInverser.Length;i++)
            {
                var myRenderer = PortesAInverser[i].GetComponent<SpriteRenderer>();
                if(myRenderer.sprite.name=="GrossePorte")
                {
                    myRenderer.sprite = portes[5];
                    sfx_source.clip = SfxDoor[0];
                    sfx_source.Play();
                }
                else if(myRenderer.sprite.name=="GrossePorteO")
                {
                    myRenderer.sprite = portes[4];
                    sfx_source.clip = SfxDoor[1];
                    sfx_source.Play();
                }
                else if(myRenderer.sprite.name=="GrossePorteV")
                {
                    myRenderer.sprite = portes[7];
                    sfx_source.clip = SfxDoor[0];
                    sfx_source.Play();
                }
                else if(myRenderer.sprite.name=="GrossePorteVO")
                {
                    myRenderer.sprite = portes[6];
                    sfx_source.clip = SfxDoor[1];
                    sfx_source.Play();
                }
            }
        }
        
    }
}

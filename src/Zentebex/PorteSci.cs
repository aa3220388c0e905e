/*
 * Lets J2Scientifique through this door only while its sprite is named PorteSci, which
 * Interrupteur swaps; once ignored, the collision stays ignored.
 */
using UnityEngine;

public class PorteSci : MonoBehaviour
{
    public GameObject J2Sci;

    public SpriteRenderer spriteRenderer;

      void OnTriggerEnter2D(Collider2D coll)
    {
        if(spriteRenderer.sprite.name=="PorteSci" && coll.gameObject.name=="J2Scientifique")
        {
            Physics2D.IgnoreCollision(J2Sci.GetComponent<Collider2D>(), GetComponent<BoxCollider2D>());
        }
    }

}

/*
 * Lets only J1Ame through: on its first trigger entry, collisions between it and this door's
 * BoxCollider2D are ignored from then on.
 */
using UnityEngine;

public class PorteAme : MonoBehaviour
{
    public GameObject J1Ame;

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.name=="J1Ame")
        {
            Physics2D.IgnoreCollision(J1Ame.GetComponent<Collider2D>(), GetComponent<BoxCollider2D>());
            Debug.Log("You pass!");
        }
    }


}

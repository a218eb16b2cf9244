/*
 * Makes the rigidbody kinematic, spawns the death effect and destroys the grandparent object five
 * seconds later; the object needs two levels of parents.
 */
using UnityEngine;

public class DestroyWorm : MonoBehaviour
{
    public GameObject effectDeath;
    public Rigidbody2D rb;

    public void destroyWorm(){
        rb.isKinematic =true;
        Instantiate(effectDeath,transform.position,transform.rotation);
        Destroy(transform.parent.parent.gameObject,5f);
    }
}

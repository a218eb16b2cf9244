/*
 * Destroys its own GameObject timer seconds after Start.
 */
using UnityEngine;

public class DestroyInTime : MonoBehaviour
{
    public float timer;


    private void Start() {
        Destroy(gameObject,timer);
    }

}

/*
 * While enabled, pushes the rigidbody along dir1 and then along dir2, one second apart, in an
 * endless loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ForceChest : MonoBehaviour
{

    public float force;
    public Vector2 dir1, dir2;
    public Rigidbody2D rb;

    private void OnEnable() {
        StartCoroutine(manualUpdate());
    }
    IEnumerator manualUpdate(){
        yield return new WaitForSeconds(1);
        rb.AddForce(dir1 * force);
        yield return new WaitForSeconds(1);
        rb.AddForce(dir2 * force);
        print("Calls");
        // Each cycle starts a new coroutine, and each enable starts another chain.
        StartCoroutine(manualUpdate());
    }

}

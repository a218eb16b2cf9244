/*
 * After timerInit seconds, pushes the rigidbody along dir every timerCicle seconds with a random
 * strength.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ForcePunch : MonoBehaviour
{
    public float force,timerInit = 0,timerCicle = 1;
    public Vector2 dir;
    public Rigidbody2D rb;
    public bool randomInit =false;

    private void OnEnable() {
        if(randomInit==true)
        {
            // With randomInit, the period is drawn once per enable, between 0.3 and 1 second.
            timerCicle = Random.Range(.3f,1f);
        }
        StartCoroutine(initDelay());  
    }
    IEnumerator initDelay(){
        yield return new WaitForSeconds(timerInit);
        StartCoroutine(manualUpdate());
    }
    IEnumerator manualUpdate(){
       
        yield return new WaitForSeconds(timerCicle);
        // The sine of 0..1 radians is 0..about 0.84, so a push is at most about 84% of force. When
        // disabled, the push is skipped but the loop keeps scheduling.
        if(enabled)rb.AddForce(dir * force * Mathf.Sin(Random.Range(0f,1f)));
        StartCoroutine(manualUpdate());
    }

}

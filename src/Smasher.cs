/*
 * On each click, a raycast hits something on mask, the hit object's DestroyWorm removes it and a
 * kill is counted. Five seconds after Start, a random part of player one is healed by kills/50 of
 * its baseHp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Smasher : MonoBehaviour
{
    int killedWorms;
    RaycastHit hit;
    public LayerMask mask;

    private void Start() {
        StartCoroutine(health());
    }
    void Update()
    {
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if(Input.GetKeyDown(KeyCode.Mouse0)&&Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
        {   
            // The hit object must carry DestroyWorm. Disabling its collider keeps the dying worm
            // from being hit again during its 5 second delay.
            hit.transform.GetComponent<DestroyWorm>().destroyWorm();
            hit.collider.enabled = false;
            killedWorms++;
        }
    }
     IEnumerator health(){
     yield return new WaitForSeconds(5);    
     int indexHealth = Random.Range(1,5);
        // For example, 10 kills give 0.2, which heals 20% of baseHp; the heal happens only once.
        ManageStein.stein1[indexHealth].health(killedWorms /50f);
        print("Index"+ indexHealth);  
  }
}

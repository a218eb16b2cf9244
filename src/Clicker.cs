/*
 * Counts clicks and, five seconds after Start, heals a random part of player one by count/100 of
 * its baseHp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Clicker : MonoBehaviour
{
    int count = 0;  
  private void Start() {
    StartCoroutine(health());
  }
     private void OnEnable() {
        // count resets on each enable, but the heal runs only once, from Start. For example, 40
        // clicks heal 40%.
        count =0;
    }
    public void OnClick()
    {
        count++;
    }

  IEnumerator health(){
     yield return new WaitForSeconds(5);
     
        int indexHealth = Random.Range(1,5);
        ManageStein.stein1[indexHealth].health(count /100f);
        print("Index"+ indexHealth);
    
     
    
  }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Clicking game that heals a random part once, five seconds after Start.
/// </summary>
public class Clicker : MonoBehaviour
{
    int count = 0;  
  private void Start() {
    StartCoroutine(health());
  }
     private void OnEnable() {
        count =0;
    }

  IEnumerator health(){
     yield return new WaitForSeconds(5);
     
        int indexHealth = Random.Range(1,5);
        // Integer division means fewer than 100 clicks produces a heal of 0.
        ManageStein.stein1[indexHealth].health(count /100);
        print("Index"+ indexHealth);
    
     
    
  }
}

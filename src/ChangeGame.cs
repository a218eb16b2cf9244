/*
 * Cycles mini-games. After one frame it finds the active entry of randomNext and waits that
 * entry's timer with the curtain flag off. It then sets the curtain flag and, 2 seconds later,
 * swaps to a different random entry and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeGame : MonoBehaviour
{
    public GameObject[] randomNext = new GameObject[5];
    public float[] timerByIndex = new float[5];
    int actualIndex=0;
    public Animator animatorCortina;

    private void OnEnable() {
        StartCoroutine(waitUntilEndFrame());
    }
    IEnumerator waitUntilEndFrame(){
        yield return new WaitForEndOfFrame();
        // There is no break, so if several entries are active the highest index wins; if none is
        // active, actualIndex keeps its value.
        for (int i = 0; i < randomNext.Length; i++)
        {
            if(randomNext[i].activeInHierarchy){
                actualIndex = i;
                print(actualIndex);
            }
        }
        StartCoroutine(nextGame());
    } 
   
    IEnumerator nextGame(){
        animatorCortina.SetBool("cort",false);
        // timerByIndex must be at least as long as randomNext.
        yield return new WaitForSeconds(timerByIndex[actualIndex]);
        animatorCortina.SetBool("cort",true);
        yield return new WaitForSeconds(2);
        int nextIndex = actualIndex;
        
        // The index is rerolled until it differs, so randomNext needs at least two entries.
        while(nextIndex == actualIndex){
            nextIndex = Random.Range(0,randomNext.Length);
            print(nextIndex);
        }
        randomNext[actualIndex].SetActive(false);
        actualIndex = nextIndex;
        randomNext[actualIndex].SetActive(true);
        StartCoroutine(nextGame());
    }
}

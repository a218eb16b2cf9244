/*
 * Alternates between a fight round and a mini-game phase. After a 4 second start delay, it counts
 * the round down on bellText. It then sets the animator's Games flag for timerGame seconds, clears
 * it, resets the countdown and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdminGameFight : MonoBehaviour
{
    public Animator animator;
    public bool fight;
    public float timerRound;
    public float timerGame;
    public Text bellText;
    public float showTimer;
    
    void Start()
    {
        StartCoroutine(waitUntilStart());
        showTimer = timerRound;
    }
    IEnumerator waitUntilStart(){
        yield return new WaitForSeconds(4);
        fight = true;
        StartCoroutine(changeStates());

    }
    private void Update() {
        if(fight){
            showTimer -=Time.deltaTime;
            // The int cast truncates toward zero, so 2.7 shows as 2. During the games phase the
            // text keeps its last value.
            bellText.text = ((int)showTimer).ToString();
        } 
    }
    IEnumerator changeStates(){
        yield return new WaitForSeconds(timerRound);
        fight = false;
        animator.SetBool("Games",true);
        yield return new WaitForSeconds(timerGame);
        animator.SetBool("Games",false);
        fight = true;
        showTimer = timerRound;
        // Starting it again makes the cycle repeat for as long as this object runs coroutines.
        StartCoroutine(changeStates());
    }
}

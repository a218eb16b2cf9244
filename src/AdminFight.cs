/*
 * Each enable plays the start clip once and, after timerActivate seconds, turns fightObj on.
 * Disabling turns fightObj off again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdminFight : MonoBehaviour
{
    public AudioClip start;
    public AudioSource audio;
    public float timerActivate;
    public GameObject fightObj;
    private void OnEnable()
    {
        audio.PlayOneShot(start);
        StartCoroutine(activateObj());
    }
    private void OnDisable() {
        fightObj.SetActive(false);
    }
    IEnumerator activateObj(){
        yield return new WaitForSeconds(timerActivate);
        fightObj.SetActive(true);
    }

}

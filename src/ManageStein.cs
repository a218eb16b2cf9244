/*
 * Runs the fight between two monsters. At Start it collects the BaseBody of each child of builder1
 * and builder2, then starts a one-second loop. On each tick, every unbroken Extremity on each side
 * deals its dmg to a random part of the other side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManageStein : MonoBehaviour
{
    public Transform builder1,builder2;
    /// <summary>
    /// Static so the mini-games can heal player one's parts; it is cleared when the fight starts.
    /// </summary>
    public static List<BaseBody> stein1 = new List<BaseBody>();
    public List<BaseBody> stein2 = new List<BaseBody>();
    public List<float> dmgs1 = new List<float>();
    public List<float> dmgs2 = new List<float>();
    public bool alreadyStart = false;
    


    private void Start() {
        // The static list survives a scene reload, so it is cleared before refilling; stein2 is
        // per instance and starts empty.
        stein1.Clear();
         for (int i = 0; i < builder1.transform.childCount; i++)
        {
            stein1.Add(builder1.GetChild(i).GetComponent<BaseBody>());
        }
        for (int i = 0; i < builder2.transform.childCount; i++)
        {
            stein2.Add(builder2.GetChild(i).GetComponent<BaseBody>());
        }
        StartCoroutine(manualUpdate());
        // OnEnable runs before Start on the first enable, so the flag stops a second loop from
        // starting. Later re-enables restart the loop, because deactivation stops coroutines.
        alreadyStart = true;
    }
    private void OnEnable() {
        if(alreadyStart){
            StartCoroutine(manualUpdate());
        }
    }
    

    /// <summary>
    /// Refills dmgs1 or dmgs2, chosen by stein, with the dmg of each Extremity in body that is not
    /// Broken.
    /// </summary>
    private void calculateDmg(List<BaseBody> body,int stein){
        if(stein ==1){ dmgs1.Clear();
        }else{
            dmgs2.Clear();
        }
        body.ForEach(x=>{
            if(x is Extremity){
                
                if(stein ==1){
                    if(x.statePart != BaseBody.StatePart.Broken)dmgs1.Add(((Extremity)x).dmg);
                                
                }else{
                    if(x.statePart !=BaseBody.StatePart.Broken)dmgs2.Add(((Extremity)x).dmg);
                }
            }
        });
    }
    /// <summary>
    /// makeDmg(1) applies dmgs2 to stein1, and the other call does the reverse. Each value hits one
    /// random index, and a Broken target absorbs nothing. For example, dmgs2 [5,3] makes two random
    /// picks in stein1.
    /// </summary>
    private void makeDmg(int stein){
        if(stein ==1){
            dmgs2.ForEach(x=>{
                int index = Random.Range(0,stein1.Count);
                if(stein1[index].statePart != BaseBody.StatePart.Broken){
                    stein1[index].reciveDmg(x);
                }
            });
        }else{
             dmgs1.ForEach(x=>{
                    int index = Random.Range(0,stein2.Count);
                    if(stein2[index].statePart != BaseBody.StatePart.Broken){
                        stein2[index].reciveDmg(x);
                    }
                });
        }
    }
    IEnumerator manualUpdate(){
        yield return new WaitForSeconds(1);
        // Both damage lists are built before either side is hit, so a part broken on this tick
        // still strikes on this tick.
        calculateDmg(stein1,1);
        calculateDmg(stein2,2);
        makeDmg(1);
        makeDmg(2);
        StartCoroutine(manualUpdate());
    }
}

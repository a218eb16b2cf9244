/*
 * Checks a pipe puzzle every 0.3 seconds by comparing each RotatePiece's state with the allowed
 * states at the same index of correctPath. When every piece matches, it heals a random part of
 * player one by 20% of its baseHp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class correctPathLine{
    public List<int> possibilities = new List<int>();
}
public class PathPipeline : MonoBehaviour
{
    public List<RotatePiece> pieces = new List<RotatePiece>();
    public List<correctPathLine> correctPath = new List<correctPathLine>();

    private void Start() {
        StartCoroutine(manualUpdate()); 
    }
    void checkVictory(){

        for (int i = 0; i < pieces.Count; i++)
        {   if(correctPath[i].possibilities.Count>0)
            {
                print(correctPath[i]+ "correct state " +i+ "   "+ pieces[i].state);
                if(!correctPath[i].possibilities.Exists(x => x == pieces[i].state)) return;
            }
            
        }
        // The loop keeps running, so a solved puzzle heals again every 0.3 seconds.
        int index = Random.Range(1,5);
        ManageStein.stein1[index].health(.2f);
        print("Index"+ index);

    }
    IEnumerator manualUpdate(){
        yield return new WaitForSeconds(.3f);
         checkVictory();
        StartCoroutine(manualUpdate());
    }

}

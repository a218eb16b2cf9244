/*
 * On Start, turns on one randomly chosen entry of Objs and leaves the others as they were.
 */
using UnityEngine;

public class ActivateRandomObj : MonoBehaviour
{
    public GameObject[] Objs= new GameObject[3];
    
    private void Start() {
        Objs[Random.Range(0,Objs.Length)].SetActive(true);
    }
}

/*
 * Each enable replaces this object's first child with a new clone of objectToSpwn.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateObject : MonoBehaviour
{
    public GameObject objectToSpwn;
    private void OnEnable() {
        if(transform.childCount >0){
            // Only child 0 is destroyed, and Destroy takes effect at the end of the frame.
            Destroy(transform.GetChild(0).gameObject);
        }
       GameObject spawned = Instantiate(objectToSpwn,transform.position,transform.rotation);
       spawned.transform.SetParent(transform);
    }

}

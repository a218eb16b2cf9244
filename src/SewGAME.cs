/*
 * Runs a sewing mini-game whose up and down stitch points are child objects, each switched on once
 * in random order. Start reveals the first Up point. Clicking a Down point reveals a random Up
 * point and vice versa, and each clicked pair adds a segment to the line. Every raycast hit heals
 * a random part of player one by healthPoints/100 of its baseHp.
 */
using UnityEngine;


public class SewGAME : MonoBehaviour
{
    public Transform parentUpPoints,parentDownPoints;
    public GameObject[] upPoints,downPoints;
    /// <summary>
    /// These mark the last slot of the part of each array that has not been revealed yet.
    /// </summary>
    private int lastIndexDown;
    private int lastIndexUp;

    public LineRenderer line;
    private int vertex=0;
    RaycastHit hit;

    Transform actualDown,actualUp;
    public int healthPoints =0;

    private void Start() {
        upPoints = new GameObject[parentUpPoints.childCount];
        downPoints = new GameObject[parentDownPoints.childCount];

        for (int i = 0; i < parentUpPoints.childCount; i++)
        {
            upPoints[i] =parentUpPoints.GetChild(i).gameObject;
        }
        for (int i = 0; i < parentDownPoints.childCount; i++)
        {
            downPoints[i] =parentDownPoints.GetChild(i).gameObject;
        }
        lastIndexDown = downPoints.Length - 1;
        lastIndexUp = upPoints.Length -1;
        RandomActivateUp();

    }

    private void RandomActivateUp()
    {
        // Once every point is revealed, the call does nothing and the count stops rising.
        if(lastIndexUp <0)return;
        // This is a swap-remove draw: a random slot is activated, the last unused entry is copied
        // into it and the range shrinks. For example, with 4 points and pick 1, slot 1 takes entry
        // 3 and lastIndexUp becomes 2.
        int index = Random.Range(0,lastIndexUp+1);
        upPoints[index].SetActive(true);
        upPoints[index] = upPoints[lastIndexUp];
        lastIndexUp--;
        // healthPoints counts revealed points, including the one revealed at Start.
        healthPoints++;
    }    
     private void RandomActivateDown()
    {
        if(lastIndexDown <0)return;
        int index = Random.Range(0,lastIndexDown+1);
        downPoints[index].SetActive(true);
        downPoints[index] = downPoints[lastIndexDown];
        lastIndexDown--;
        healthPoints++;
    }


    // Update is called once per frame
    void Update()
    {
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if(Input.GetKeyDown(KeyCode.Mouse0))
        { 
            // Physics.Raycast is the 3D query, so the points need 3D colliders; their tags decide
            // which side reveals next.
            if(Physics.Raycast(ray, out hit, 100f))
                {
                  
                        if(hit.transform.tag == "Down"){
                            actualDown = hit.transform;
                            // Disabling the collider keeps a point from being clicked twice.
                            hit.collider.enabled = false;
                            RandomActivateUp();
                            
                        } 
                        if(hit.transform.tag == "Up"){
                            actualUp = hit.transform;
                            hit.collider.enabled =false;
                            RandomActivateDown();
                        }  
                        // A segment is added only when both an Up and a Down are held; a second
                        // Down in a row replaces the first. Each pair adds a Down vertex then an
                        // Up vertex, so the line zigzags in click order.
                        if(actualUp != null && actualDown !=null)
                        {
                            vertex+=1;
                            line.positionCount = vertex;
                            line.SetPosition(vertex - 1,actualDown.position);
                            vertex+=1;
                            line.positionCount = vertex;
                            line.SetPosition(vertex - 1,actualUp.position);  
                            actualUp = null;
                            actualDown = null;
                            
                        }        
                  // This runs for any hit within 100 units, tagged or not, so each hit heals
                  // again. For example, healthPoints 3 heals 3% of baseHp per hit.
                  health();
                }
        }

    }
    public void health(){
        
        // The index is 1..4, so stein1 needs at least five entries.
        int index = Random.Range(1,5);
        ManageStein.stein1[index].health(healthPoints/100f);
        print("Index"+ index);
    }
    
}

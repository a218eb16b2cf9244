/*
 * A puzzle piece with a rotation state from 0 to 4; clicks step the state, and Update eases the
 * rotation toward state times 90 degrees.
 */
using UnityEngine;

public class RotatePiece : MonoBehaviour
{
    public int state = 0;
    private void Start() {
        state = Random.Range(0,5);
    }

    public void OnClick()
    {
        state++;
        // The wrap goes to 1, not 0, so after the first click the state cycles through 1..4.
        // States 0 and 4 give the same orientation, so a correctPath entry for that orientation
        // needs both 0 and 4.
        if(state == 5)
        {
            state = 1;   
        }
    
    }


    void Update()
    {
        switch(state)
        {
            case 0:
               // Lerp closes a share of the gap each frame. At 60 fps, deltaTime*15 is 0.25, a
               // quarter of the gap per frame; t above 1 is clamped.
               transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(0,0,0),Time.deltaTime * 15);
                break;
            case 1:
                transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(0,0,90),Time.deltaTime * 15);
                break;
            case 2:
                 transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(0,0,180),Time.deltaTime * 15);
                
                break;
            case 3:
                 transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(0,0,270),Time.deltaTime * 15);
                break;
            case 4:
                 transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(0,0,360),Time.deltaTime * 15);
                break;
        }
        
    }
}

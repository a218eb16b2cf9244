/*
 * Swings this object back and forth through 180 degrees until tryToAcert stops it. A stop inside
 * the angle window heals a random part of player one by hpHealth of its baseHp.
 */
using UnityEngine;
using UnityEngine.UI;


public class AcertMax : MonoBehaviour
{
    public GameObject Button;
    public float speed = 0f;
    public float actualValue;
    public float minAngle,maxAngle;
    public bool stop =false;
    public float hpHealth;

    private void OnEnable() {
        stop = false;
        Button.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if(!stop)
        {
        // PingPong folds time*speed into 0..180 and back. For example, speed 90 at 3 s gives 270,
        // which folds to 90.
        actualValue = Mathf.PingPong(Time.time * speed, 180);
        
  transform.rotation = Quaternion.Euler(0,0,-1 * actualValue);
        
      
        }
        
    }
    public void tryToAcert()
    {
        
        if(!stop)
        {
            // stop stays true until the next enable, so only the first try after each enable
            // counts.
            stop = true;
        
        if(actualValue > minAngle && actualValue <= maxAngle)
        { 
            
          // Integer Random.Range excludes 5, so index is 1..4 and stein1 needs at least five
          // entries.
          int index = Random.Range(1,5);
  
        ManageStein.stein1[index].health(hpHealth);
            print("Index"+ index);
    }
               print(actualValue);
       
        }
       
      
    }
}

/*
 * Tracks a body part's hit points and state. Damage marks the part Damaged, and at zero or below
 * it becomes Broken, which disables its joint and makes its rigidbody dynamic. repairPart and
 * health add hit points back.
 */
using UnityEngine;
[System.Serializable]
public struct multimediaSound{
    public AudioClip brokenSound;
    public AudioClip effectSound;
    public AudioClip criticDamage;
}
public class BaseBody : MonoBehaviour
{
    public AudioSource audio;
    public AudioClip scream;
    public enum StatePart{
        Healty,Damaged,Broken
    }
    public StatePart statePart = StatePart.Healty;
    public HingeJoint2D joint;
    public Rigidbody2D rb;
    public float hp ,baseHp;
    public multimediaSound sounds;
    public GameObject miniGame;
    
    public virtual void Start()
    {
        // baseHp records the hp set before Start and is the cap used by repairPart.
        baseHp = hp;
    }
    public void reciveDmg(float dmg){
        if(audio ) if(scream) audio.PlayOneShot(scream);
        // A part already at zero takes no more hp loss, but the scream still plays and the broken
        // block runs again.
        if(hp > 0){
        hp -= dmg;
        
        statePart = StatePart.Damaged;
        }
        if(hp <= 0){
            if(rb!=null)
            {rb.isKinematic = false;
            }
            if(joint !=null){
                joint.enabled = false;
            }
            statePart = StatePart.Broken;
            
        }
    }
    public void repairPart(int healthRepair){
       
        // When the repair would overshoot, hp is capped at baseHp.
        if(hp+healthRepair > baseHp) {
            hp= baseHp;
            statePart= StatePart.Healty;
        }
        else hp += healthRepair;
        // Without overshoot the part never becomes Healty. A Broken part drops to Damaged even if
        // hp is still zero or below, and its joint and rigidbody are not restored.
        if(statePart == StatePart.Broken)statePart = StatePart.Damaged;
        
    }
    public void activateMiniGame(){
         // Spawns the mini-game at the prefab's own stored position and rotation.
         Instantiate(miniGame,miniGame.transform.position,miniGame.transform.rotation);
    }
    public void health(float porcentage)
    {
        // No cap and no state change. For example, 0.2 with baseHp 100 adds 20.
        hp+= (baseHp * porcentage);
    }

}

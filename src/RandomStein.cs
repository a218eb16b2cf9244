/*
 * At Awake, picks one random prefab per slot: b1 gets its parts from the plain arrays and b2 from
 * the f-prefixed arrays. BuildMonster reads these fields in its own Awake, so the choice takes
 * effect only if this Awake runs first.
 */
using UnityEngine;

public class RandomStein : MonoBehaviour
{
    public BuildMonster b1,b2;
    public GameObject[] chest,leftArm,rightArm,leftLeg,rightLeg;
    public GameObject[] fchest,fleftArm,frightArm,fleftLeg,frightLeg;
  

    private void Awake() {
        b1.chest = chest[Random.Range(0,chest.Length)];
        b1.leftArm = leftArm[Random.Range(0,leftArm.Length)];
        b1.rightArm = rightArm[Random.Range(0,rightArm.Length)];
        b1.leftLeg = leftLeg[Random.Range(0,leftLeg.Length)];
        b1.rightLeg = rightLeg[Random.Range(0,rightLeg.Length)];


        b2.chest = fchest[Random.Range(0,fchest.Length)];
        b2.leftArm = fleftArm[Random.Range(0,fleftArm.Length)];
        b2.rightArm = frightArm[Random.Range(0,frightArm.Length)];
        b2.leftLeg = fleftLeg[Random.Range(0,fleftLeg.Length)];
        b2.rightLeg = frightLeg[Random.Range(0,frightLeg.Length)];
    }

    
}

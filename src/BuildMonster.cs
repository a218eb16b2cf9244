/*
 * Assembles a monster from five part prefabs at Awake. It clones the parts under this object,
 * finds attachment points on the chest and joint holders on the limbs by tag, then moves each limb
 * onto its point and links its HingeJoint2D to that point's Rigidbody2D. The order of calls
 * matters: getPoints reads the clones, so Instantiate must run first, and Build uses the points
 * and joints that getPoints found.
 */
using UnityEngine;

public class BuildMonster : MonoBehaviour
{
    public GameObject chest;
    public GameObject leftArm;
    public GameObject rightArm;
    public GameObject leftLeg;
    public GameObject rightLeg;
    /// <summary>
    /// The chest needs a child tagged NeckPoint and one tagged pelvisPoint, each with at least two
    /// children; child 0 serves the right side and child 1 the left.
    /// </summary>
    Transform neckPoint1,neckPoint2,pelvisPoint1,pelvisPoint2;
    HingeJoint2D leftArmJoint,rightArmJoint,leftLegJoint,rightLegJoint;

   private void Awake()
    {
        Instantiate();
        getPoints();
        Build();  
    }
    private void getPoints(){
        // There is no break here, so if several children share a tag, the last one wins.
        for (int i = 0; i < chest.transform.childCount; i++)
        {
            if(chest.transform.GetChild(i).tag =="NeckPoint"){
                neckPoint1 = chest.transform.GetChild(i).GetChild(0);
                neckPoint2 = chest.transform.GetChild(i).GetChild(1);
            }
            if(chest.transform.GetChild(i).tag =="pelvisPoint"){
                pelvisPoint1 = chest.transform.GetChild(i).GetChild(0);
                pelvisPoint2 = chest.transform.GetChild(i).GetChild(1);
            }
        }
         // Each limb loop stops at the first child with its tag. Each limb needs such a child with
         // a HingeJoint2D, because Build uses the joints without a null check.
         for (int i = 0; i < rightArm.transform.childCount; i++)
        {
            if(rightArm.transform.GetChild(i).tag =="RightArmPoint"){
                rightArmJoint = rightArm.transform.GetChild(i).GetComponent<HingeJoint2D>();
                break;
            }
        }
        for (int i = 0; i < leftArm.transform.childCount; i++)
        {
            if(leftArm.transform.GetChild(i).tag =="LeftArmPoint"){
                leftArmJoint = leftArm.transform.GetChild(i).GetComponent<HingeJoint2D>();
                break;
            }
    
        }
        for (int i = 0; i <leftLeg.transform.childCount; i++)
        {
            if(leftLeg.transform.GetChild(i).tag =="LeftLegPoint"){
                leftLegJoint = leftLeg.transform.GetChild(i).GetComponent<HingeJoint2D>();
                break;
            }
    
        }
        for (int i = 0; i < rightLeg.transform.childCount; i++)
        {
            if(rightLeg.transform.GetChild(i).tag =="RightLegPoint"){
                rightLegJoint = rightLeg.transform.GetChild(i).GetComponent<HingeJoint2D>();
                break;
            }
    
        }
    }
    /// <summary>
    /// Instantiate() with no arguments resolves to this method, while the calls inside it go to
    /// Object.Instantiate. The fields are overwritten with the clones, so after Awake they no
    /// longer refer to the prefabs.
    /// </summary>
    void Instantiate(){
        chest = Instantiate(chest,transform.position,transform.rotation);
        leftArm = Instantiate(leftArm,transform.position,transform.rotation);
        rightArm = Instantiate(rightArm,transform.position,transform.rotation);
        leftLeg = Instantiate(leftLeg,transform.position,transform.rotation);
        rightLeg = Instantiate(rightLeg,transform.position,transform.rotation);
        // SetParent keeps world position, so every part starts at this object's position until
        // Build moves it.
        chest.transform.SetParent(transform);
        leftArm.transform.SetParent(transform);
        rightArm.transform.SetParent(transform);
        leftLeg.transform.SetParent(transform);
        rightLeg.transform.SetParent(transform);

    }
    void Build(){
        // The arms go to the neck points and the legs to the pelvis points; the right limb takes
        // point 1 and the left limb point 2.
        rightArm.transform.position = neckPoint1.transform.position;
        leftArm.transform.position = neckPoint2.transform.position;

        rightLeg.transform.position = pelvisPoint1.transform.position;
        leftLeg.transform.position = pelvisPoint2.transform.position;

        // If a point has no Rigidbody2D, GetComponent returns null and the joint anchors to the
        // world instead.
        rightLegJoint.connectedBody = pelvisPoint1.GetComponent<Rigidbody2D>();
        leftLegJoint.connectedBody =pelvisPoint2.GetComponent<Rigidbody2D>();

        if(rightArmJoint != null) print("Finded");
        rightArmJoint.connectedBody =neckPoint1.GetComponent<Rigidbody2D>();
        leftArmJoint.connectedBody =neckPoint2.GetComponent<Rigidbody2D>();

    }

}

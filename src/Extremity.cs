/*
 * A body part with a damage value that ManageStein deals each tick while the part is not Broken.
 */
using UnityEngine;

public class Extremity : BaseBody
{
    public int  punchChance;
    public int criticChance;
    

    public float dmg;
}

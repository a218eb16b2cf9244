/*
 * A BaseBody with nothing added; ManageStein deals no damage from it because it is not an
 * Extremity.
 */
using UnityEngine;

public class ChestBody : BaseBody
{
    
}

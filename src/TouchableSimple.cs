/*
 * A concrete Touchable with no behaviour beyond what it inherits.
 */
using UnityEngine;

public class TouchableSimple : FastToucheable
{
public TouchableSimple ()
{
}
}

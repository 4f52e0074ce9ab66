/*
 * A ParkingSpot subtype with no members, behaving exactly as its base.
 */
using UnityEngine;

public class TargetSpot : ParkingSpot
{
}

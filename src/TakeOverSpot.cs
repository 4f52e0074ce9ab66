/*
 * A parking spot that uses only the base distance, angle and speed checks.
 */
using UnityEngine;

public class TakeOverSpot : ParkingSpot {
}

/*
 * A minimap spot; MiniMap attaches a waypoint marker to each one.
 */
using UnityEngine;

public class SpotMarker : MiniMapMarker {
}

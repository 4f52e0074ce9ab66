/*
 * Tags a carried object with a name that spot classes match against.
 */
using UnityEngine;

public class PlayerPickedUpItem : MonoBehaviour {
    public string PickupName;
}

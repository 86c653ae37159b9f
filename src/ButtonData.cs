/*
 * Stores a button's mech piece and the garage list it moves to.
 */
using UnityEngine;

public class ButtonData : MonoBehaviour {
    public MechPiece piece;
    public GameObject garageManager;
}

/*
 * Head mech piece; it adds nothing to MechPiece and is marked Serializable.
 */
using UnityEngine;

[System.Serializable]
public class PieceHead : MechPiece
{
    public PieceHead()
    {
    }

}

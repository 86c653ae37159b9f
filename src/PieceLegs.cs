/*
 * Leg mech piece that adds speed, turning speed and thrust, each zero until PieceDictionary sets
 * them.
 */
using UnityEngine;

[System.Serializable]
public class PieceLegs : MechPiece 
{
	public int pieceSpeed;
	public int pieceTurningSpeed;
	public int pieceThrust;

    public PieceLegs()
	{	
		pieceSpeed = 0;
		pieceTurningSpeed = 0;
		pieceThrust = 0;
	}

}

/// <summary>
/// Name: PieceArms
/// Description: This is the class which holds the information for the arms of the mech.
/// </summary>
[System.Serializable]
public class PieceArms : MechPiece {
    public PieceArms()
    {
    }
};

/// <summary>
/// Name: PieceBody
/// Description: This is the class which holds the information for the body of the mech.
/// </summary>
[System.Serializable]
public class PieceBody : MechPiece {
    public int maximumEnergy;
    public int energyRegeneration;

    public PieceBody()
    {
        // Defaults when the data sets no other values.
        maximumEnergy = 100;
        energyRegeneration = 10;
    }
}

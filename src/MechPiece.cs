/// <summary>
/// Name: MechPiece
/// Description: This is the mechpiece object which the other mechpieces will inherit from.
/// </summary>
[System.Serializable]
public class MechPiece
{
    public string pieceName;
    public int pieceID;
    public int price;     
    public int armorPoints;
    public int healthPoints;
    public int pieceWeight;
 
    public MechPiece()
    {
        armorPoints = 0;
        healthPoints = 0;
        pieceWeight = 0;
    }

    /// <summary>
    /// Multi-line text for display, each field on its own line, ending in a newline.
    /// </summary>
    public override string ToString()
    {
        string toString = "";
        toString += "Price: " + price;
        toString += "\nName: " + pieceName;
        toString += "\nHealth: " + healthPoints;
        toString += "\nArmor: " + armorPoints;
        toString += "\nWeight: " + pieceWeight;
        toString += "\n";
        return toString;
    }
}

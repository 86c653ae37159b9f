/// <summary>
/// Description: The back weapon class that inherits from the MechWeapon Class.
/// </summary>
[System.Serializable]
public class PieceBackWeapon : MechWeapon
{
    public PieceBackWeapon()
    {
    }    
}

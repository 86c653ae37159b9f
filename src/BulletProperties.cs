/// <summary>
/// What a weapon's projectile carries; saved with the weapon.
/// </summary>
[System.Serializable]
public class BulletProperties
{
    public int damage;
    public int speed;
    public MechWeapon.WeaponType type;

    public BulletProperties(int damage, int speed, MechWeapon.WeaponType type)
    {
        this.damage = damage;
        this.speed = speed;
        this.type = type;
    }
}

/// <summary>
/// Name: MechWeapon
/// Description: This is the class for all the weapon pieces for the mech.
/// </summary>
[System.Serializable]
public class MechWeapon : MechPiece {

    public WeaponType weaponType;
    public enum WeaponType
    {
        SOLID,
        LASER,
        MISSLE
    }

    public int reloadTime;
    public int damage;
    public int range;
    public int accuracy;   
    public int bulletSpeed;
    public int ammoCost;

    public int ammo;
    private int _maxAmmo;
    /// <summary>
    /// Setting maxAmmo also refills ammo to the new value.
    /// </summary>
    public int maxAmmo
    {
        get { return _maxAmmo; }
        set { ammo = value; _maxAmmo = value; }
    }

    public long lastShot = System.DateTime.Now.Ticks;
    private BulletProperties collection = null;

    public MechWeapon()
    {
    }

    public bool canShoot()
    {
        // A tick is 100 ns, so reloadTime × 10000 treats reloadTime as milliseconds. For example,
        // 500 gives 5,000,000 ticks, or 0.5 s. Since lastShot starts at construction time, the
        // first shot also waits one reload.
        bool canShootReload = ((System.DateTime.Now.Ticks - lastShot) >= reloadTime * 10000L);
        bool hasMunitions = ammo > 0;
        return canShootReload && hasMunitions;
    }

    public bool shoot()
    {
        if (!canShoot())
            return false;

        // Only stamps the time of the shot; the ammo count is not changed here.
        lastShot = System.DateTime.Now.Ticks;
        return true;
    }

    public BulletProperties getBulletProperties()
    {
        // Built on the first call from damage, bulletSpeed and weaponType. Later changes to those
        // fields are not reflected in the cached object.
        if (collection == null)
        {
            collection = new BulletProperties(this.damage, this.bulletSpeed, this.weaponType); // stuff the just defined bulletproperties into the collection for access later
        }

        return collection;
    }

    public string getUIText()
    {
        // A maxAmmo of 0 gives no UI line. Otherwise the text reads, for example, "Cannon: 3/10".
        if (this.maxAmmo == 0)
            return string.Empty;

        return pieceName + ": " + ammo + "/" + maxAmmo;
    }
}

/// <summary>
/// First test for constructing a mech. 
/// </summary>
[System.Serializable]
public class MechConstruct
{
    /// <summary>
    /// The eight slots make up the mech's loadout and any of them may be null. The sum methods skip
    /// null slots, but getMaximumEnergy and energyRegen read body directly, so they need a body
    /// set.
    /// </summary>
    public PieceHead head;
    public PieceBody body;
    public PieceLegs legs;
    public PieceArms arms;
    public PieceMainWeapon mainWeapon;
    public PieceOffhandWeapon offhandWeapon;
    public PieceBackWeapon backLeftWeapon;
    public PieceBackWeapon backRightWeapon;

    /// <summary>
    /// Starts as MAIN, the enum's first value. Inside this class it is set only by changeWeapon and
    /// getNextWeapon, and both refuse an empty slot.
    /// </summary>
    public weaponSlot currentWeapon;

    /// <summary>
    /// Used to change the current mechs weapon
    /// </summary>
    /// <returns>True if weapon changed</returns>
    public bool changeWeapon(weaponSlot slot)
    {
        // The switch only happens when the target slot holds a weapon; otherwise currentWeapon is
        // left as it was. For example, changeWeapon(OFFHAND) with offhandWeapon null returns false
        // and keeps MAIN.
        switch (slot)
        {
            case weaponSlot.MAIN:
                if (mainWeapon != null)
                {
                    currentWeapon = weaponSlot.MAIN;
                    return true;
                }
                break;

            case weaponSlot.OFFHAND:
                if (offhandWeapon != null)
                {
                    currentWeapon = weaponSlot.OFFHAND;
                    return true;
                }
                break;
            case weaponSlot.BACK_LEFT:
                if (backLeftWeapon != null)
                {
                    currentWeapon = weaponSlot.BACK_LEFT;
                    return true;
                }
                break;
            case weaponSlot.BACK_RIGHT:
                if (backRightWeapon != null)
                {
                    currentWeapon = weaponSlot.BACK_RIGHT;
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Only the six totals are zeroed here. currentHealth, maximumEnergy and currentEnergy also
    /// stay at their default of 0 until calculateValues runs.
    /// </summary>
    public MechConstruct()
    {
        totalWeight = 0;
        totalHealth = 0;
        totalArmour = 0;
        totalSpeed = 0;
        totalTurningSpeed = 0;
        totalThrust = 0;
    }

    /// <summary>
    /// Needs all four body pieces; every weapon slot is optional for this check.
    /// </summary>
    private bool buildableMech()
    {
        if (head == null || body == null || legs == null || arms == null )
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Takes the first entry of each PieceDictionary list, so each of those lists needs at least
    /// one entry. It does not call calculateValues, so totals, health, energy and ammo keep their
    /// old values until calculateValues or setMechPieces runs.
    /// </summary>
    public void createStarterMech()
    {
        head = PieceDictionary.instance.headList[0];
        body = PieceDictionary.instance.bodyList[0];
        legs = PieceDictionary.instance.legsList[0];
        arms = PieceDictionary.instance.armsList[0];
        mainWeapon = PieceDictionary.instance.mainWeaponList[0];
        backLeftWeapon = null;
        backRightWeapon = null;
        offhandWeapon = null;
    }

    public System.Collections.Generic.List<MechPiece> getPiecesAsList()
    {
        // The order is fixed: head, body, legs, arms, main, offhand, back left, back right. Empty
        // slots are left out, so the list holds between 0 and 8 pieces.
        System.Collections.Generic.List<MechPiece> ret = new System.Collections.Generic.List<MechPiece>();
        if (head != null)
            ret.Add(head);
        if (body != null)
            ret.Add(body);
        if (legs != null)
            ret.Add(legs);
        if (arms != null)
            ret.Add(arms);
        if (mainWeapon != null)
            ret.Add(mainWeapon);
        if (offhandWeapon != null)
            ret.Add(offhandWeapon);
        if (backLeftWeapon != null)
            ret.Add(backLeftWeapon);
         if (backRightWeapon != null)
            ret.Add(backRightWeapon);

        return ret;
    }

    internal int energyRegen()
    {
        // Regeneration comes from the body alone, so no other piece changes it.
        return body.energyRegeneration;
    }

    public MechWeapon getCurrentWeapon()
    {
        // Returns null when the selected slot is empty.
        switch (currentWeapon)
        {
            case weaponSlot.MAIN:
                return mainWeapon;
            case weaponSlot.OFFHAND:
                return offhandWeapon;
            case weaponSlot.BACK_LEFT:
                return backLeftWeapon;
            case weaponSlot.BACK_RIGHT:
                return backRightWeapon;
            default:
                return null;
        }
    }

    public MechWeapon getWeapon(weaponSlot wep)
    {
        switch (wep)
        {
            case weaponSlot.MAIN:
                return mainWeapon;
            case weaponSlot.OFFHAND:
                return offhandWeapon;
            case weaponSlot.BACK_LEFT:
                return backLeftWeapon;
            case weaponSlot.BACK_RIGHT:
                return backRightWeapon;
            default:
                return null;
        }
    }

    public MechWeapon getNextWeapon()
    {
        // Steps forward through the slots, wrapping around, until it finds a filled slot or comes
        // back to the start. With MAIN current, offhand empty and back left filled, it goes MAIN
        // to OFFHAND (null) to BACK_LEFT and selects it. If only MAIN is filled, it loops round to
        // MAIN, returns that weapon and keeps MAIN. If every slot is empty, it returns null and
        // leaves currentWeapon unchanged.
        weaponSlot startWep = currentWeapon;

        MechWeapon newWep;
        do
        {
            // The modulo uses the number of enum names and relies on the values being 0 to n-1 in
            // order. For example, BACK_RIGHT (3) + 1 = 4, and 4 % 4 = 0, which is MAIN.
            startWep = (weaponSlot)(((int)startWep + 1) % System.Enum.GetNames(typeof(weaponSlot)).Length);
        }while((newWep = getWeapon(startWep)) == null && startWep != currentWeapon) ;

        if (newWep != null)
            currentWeapon = startWep;

        return newWep;
    }

    public bool shootCurrentWeapon()
    {
        // Returns false when the current slot is empty; otherwise the weapon's own reload and ammo
        // check decides the result.
        var wep = getCurrentWeapon();
        if (wep == null)
            return false;
        else return wep.shoot();
    }

    public BulletProperties getBulletProperties()
    {
        // Returns null when the current slot is empty; otherwise it returns the weapon's cached
        // properties.
        var wep = getCurrentWeapon();
        if (wep == null)
            return null;
        else
            return wep.getBulletProperties();
    }

    public void buildRandomConstruct()
    {
        // Each slot gets its own random draw, so the two back slots can hold the same piece or
        // different ones. The stats are then recomputed so the new mech starts with full values.
        head = PieceDictionary.instance.getRandomPiece<PieceHead>();
        body = PieceDictionary.instance.getRandomPiece<PieceBody>();
        legs = PieceDictionary.instance.getRandomPiece<PieceLegs>();
        arms = PieceDictionary.instance.getRandomPiece<PieceArms>();
        mainWeapon = PieceDictionary.instance.getRandomPiece<PieceMainWeapon>();
        offhandWeapon = PieceDictionary.instance.getRandomPiece<PieceOffhandWeapon>();
        backLeftWeapon = PieceDictionary.instance.getRandomPiece<PieceBackWeapon>();
        backRightWeapon = PieceDictionary.instance.getRandomPiece<PieceBackWeapon>();

        calculateValues();
    }

    public void calculateValues()
    {
        // Recomputes every total from the pieces. totalHealth is worked out before it is copied
        // into currentHealth below.
        totalArmour = getTotalArmour();
        totalHealth = getTotalHealth();
        totalSpeed = getTotalSpeed();
        totalThrust = getTotalThrust();
        totalTurningSpeed = getTotalTurningSpeed();
        totalWeight = getTotalWeight();

        // Energy and health are then refilled to their maximums, so any call to this method also
        // acts as a full restore.
        maximumEnergy = getMaximumEnergy();
        currentEnergy = maximumEnergy;
        currentHealth = totalHealth;

        // Every weapon that is present has its ammo refilled to maxAmmo.
        if (mainWeapon != null)
            mainWeapon.ammo = mainWeapon.maxAmmo;
        if (offhandWeapon != null)
            offhandWeapon.ammo = offhandWeapon.maxAmmo;
        if (backLeftWeapon != null)
            backLeftWeapon.ammo = backLeftWeapon.maxAmmo;
        if (backRightWeapon != null)
            backRightWeapon.ammo = backRightWeapon.maxAmmo;
    }

    public int getMaximumEnergy()
    {
        int total = 0;
        // Maximum energy comes from the body alone.
        total += body.maximumEnergy;
        return total;
    }

    public int getTotalArmour()
    {
        int total = 0;
        // Adds up every slot that is filled. For example, head 5 + body 10 + legs 5 + arms 0 = 20,
        // with no weapons.
        if (head != null)
            total += head.armorPoints;
        if (body != null)
            total += body.armorPoints;
        if (legs != null)
            total += legs.armorPoints;
        if (arms != null)
            total += arms.armorPoints;
        if (mainWeapon != null)
            total += mainWeapon.armorPoints;
        if (offhandWeapon != null)
            total += offhandWeapon.armorPoints;
        if (backLeftWeapon != null)
            total += backLeftWeapon.armorPoints;
        if (backRightWeapon != null)
            total += backRightWeapon.armorPoints;
        return total;
    }

    public int getTotalHealth()
    {
        int total = 0;
        if (head != null)
            total += head.healthPoints;
        if (body != null)
            total += body.healthPoints;
        if (legs != null)
            total += legs.healthPoints;
        if (arms != null)
            total += arms.healthPoints;
        if (mainWeapon != null)
            total += mainWeapon.healthPoints;
        if (offhandWeapon != null)
            total += offhandWeapon.healthPoints;
        if (backLeftWeapon != null)
            total += backLeftWeapon.healthPoints;
        if (backRightWeapon != null)
            total += backRightWeapon.healthPoints;

        return total;
    }

    public float getTotalWeight()
    {
        // Adds the int weights into a float. MechController takes this total as the energy that
        // each sideways step and each fly call must have.
        float total = 0;
        if (head != null)
            total += head.pieceWeight;
        if (body != null)
            total += body.pieceWeight;
        if (legs != null)
            total += legs.pieceWeight;
        if (arms != null)
            total += arms.pieceWeight;
        if (mainWeapon != null)
            total += mainWeapon.pieceWeight;
        if (offhandWeapon != null)
            total += offhandWeapon.pieceWeight;
        if (backLeftWeapon != null)
            total += backLeftWeapon.pieceWeight;
        if (backRightWeapon != null)
            total += backRightWeapon.pieceWeight;
        return total;
    }

    public int getTotalSpeed()
    {
        // Speed, turning speed and thrust all come from the legs alone, and each is 0 when there
        // are no legs.
        int total = 0;
        if (legs != null)
            total += legs.pieceSpeed;
        return total;
    }

    public int getTotalTurningSpeed()
    {
        int total = 0;
        if (legs != null)
            total += legs.pieceTurningSpeed;
        return total;
    }

    public int getTotalThrust()
    {
        int total = 0;
        if (legs != null)
            total += legs.pieceThrust;
        return total;
    }

    public int getTotalMonetaryValue()
    {
        // Sums the prices of the pieces that are present.
        int total = 0;
        if (head != null)
            total += head.price;
        if (legs != null)
            total += legs.price;
        if (body != null)
            total += body.price;
        if (arms != null)
            total += arms.price;
        if (mainWeapon != null)
            total += mainWeapon.price;
        if (offhandWeapon != null)
            total += offhandWeapon.price;
        if (backLeftWeapon != null)
            total += backLeftWeapon.price;
        if (backRightWeapon != null)
            total += backRightWeapon.price;
        return total;
    }

    public void setMechPieces(PieceHead head, PieceBody body, PieceLegs legs, PieceArms arms, PieceMainWeapon mainWeapon, PieceOffhandWeapon offhandWeapon, PieceBackWeapon backLeftWeapon, PieceBackWeapon backRightWeapon)
    {
        // Any slot can be set to null. calculateValues then refreshes every total and refills
        // energy, health and ammo.
        this.head = head;
        this.body = body;
        this.legs = legs;
        this.arms = arms;
        this.mainWeapon = mainWeapon;
        this.offhandWeapon = offhandWeapon;
        this.backLeftWeapon = backLeftWeapon;
        this.backRightWeapon = backRightWeapon;
        calculateValues();
        currentEnergy = maximumEnergy;
        currentHealth = totalHealth;
    }

    /// <summary>
    /// These fields hold cached results that only calculateValues refreshes. currentHealth and
    /// currentEnergy are live values that change during play; for example, MechController's Update
    /// sets currentHealth to zero.
    /// </summary>
    public int totalHealth;
    public int currentHealth;
    public float totalWeight;
    public int totalArmour;
    public int totalSpeed;
    public int totalTurningSpeed;
    public int totalThrust;
    public int maximumEnergy;
    public int currentEnergy;

    /// <summary>
    /// The declared order sets the cycle order of getNextWeapon. The values must stay zero-based
    /// and in sequence because of its modulo step.
    /// </summary>
    public enum weaponSlot
    {
        MAIN,
        OFFHAND,
        BACK_LEFT,
        BACK_RIGHT
    }
}

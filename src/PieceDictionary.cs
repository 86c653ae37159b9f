/*
 * Holds the fixed catalogue of mech parts. One instance is created eagerly; it builds seven lists,
 * one per piece type, and fills them with hard-coded stats. Each create helper copies its
 * arguments into a new piece and takes the next ID from a counter that starts at zero, so IDs
 * follow call order. getRandomPiece picks any piece of the requested type, and buyAPiece picks
 * only among pieces priced within a budget and reports what is left.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PieceDictionary 
{
    //Singleton instance
    public static PieceDictionary instance = new PieceDictionary();
    /// <summary>
    /// The next ID to hand out; it starts at 0 and only grows.
    /// </summary>
    private int currentID;

    //lists
    public List<PieceHead> headList;
    public List<PieceBody> bodyList;
    public List<PieceLegs> legsList;
    public List<PieceArms> armsList;
    public List<PieceMainWeapon> mainWeaponList;
    public List<PieceOffhandWeapon> offhandWeaponList;
    public List<PieceBackWeapon> backWeaponList;

    //CONSTRUCTOR
    private PieceDictionary()
    {
        headList = new List<PieceHead>();
        bodyList = new List<PieceBody>();
        legsList = new List<PieceLegs>();
        armsList = new List<PieceArms>();
        mainWeaponList = new List<PieceMainWeapon>();
        offhandWeaponList = new List<PieceOffhandWeapon>();
        backWeaponList = new List<PieceBackWeapon>();
        // Must run after the lists exist, because every helper appends to one of them.
        createPieces();
    }   

    //Create pieces and add them to the list
    //Leg Pieces, Arm Pieces, and Body Pieces
    //some have energy attributes, others have movement attributes.
    private void createPieces()
    {
        // IDs follow this call order: heads 0 to 7, bodies 8 to 15, arms 16 to 23, legs 24 to 31,
        // main weapons 32 and 33, offhand 34 and back 35. Inserting or reordering a call shifts
        // the ID of every piece after it. Head arguments are price, name, armor, health and
        // weight.
        createHeadPiece(1000, "SA1000 Helmet", 20, 400, 10);
        createHeadPiece(2000, "SA2000 Helmet", 30, 425, 12);
        createHeadPiece(3000, "SA3000 Helmet", 30, 450, 14);
        createHeadPiece(4000, "SA4000 Helmet", 50, 475, 16);
        createHeadPiece(2000, "FA1000 Helmet", 100, 300, 30);
        createHeadPiece(3000, "FA2000 Helmet", 115, 325, 35);
        createHeadPiece(4000, "FA3000 Helmet", 130, 350, 40);
        createHeadPiece(5000, "FA4000 Helmet", 145, 375, 45);

        // Body arguments add maximum energy and energy regeneration after weight. For example,
        // FA1000 Body costs 5000 and has 200 armor, 1600 health, 200 weight, 22000 maximum energy
        // and 400 regeneration.
        createBodyPiece(4000, "SA1000 Body", 110, 1800, 100, 10000, 100); 
        createBodyPiece(5000, "SA2000 Body", 130, 2000, 110, 10000, 100); 
        createBodyPiece(6000, "SA3000 Body", 150, 2200, 120, 10000, 100); 
        createBodyPiece(7000, "SA4000 Body", 170, 2400, 130, 10000, 100); 
        createBodyPiece(5000, "FA1000 Body", 200, 1600, 200, 22000, 400);
        createBodyPiece(6000, "FA2000 Body", 220, 1800, 210, 22000, 400);
        createBodyPiece(7000, "FA3000 Body", 240, 2000, 220, 22000, 400);
        createBodyPiece(8000, "FA4000 Body", 260, 2200, 230, 22000, 400);

        createArmPiece(1500, "SA1000 Arms", 100, 700, 20);
        createArmPiece(1500, "SA2000 Arms", 110, 700, 24);
        createArmPiece(1500, "SA3000 Arms", 120, 700, 28);
        createArmPiece(1500, "SA4000 Arms", 130, 700, 32);
        createArmPiece(2500, "FA1000 Arms", 140, 900, 40);
        createArmPiece(2500, "FA2000 Arms", 150, 900, 44);
        createArmPiece(2500, "FA3000 Arms", 160, 900, 48);
        createArmPiece(2500, "FA4000 Arms", 170, 900, 52);

        // Leg arguments are price, name, armor, health, weight, speed, turning speed and thrust.
        createLegPiece(2000, "SA1000 Legs", 300, 1000, 40, 100, 100, 1000);
        createLegPiece(2000, "SA2000 Legs", 300, 1000, 40, 100, 100, 1000);
        createLegPiece(2000, "SA3000 Legs", 300, 1000, 40, 100, 100, 1000);
        createLegPiece(2000, "SA4000 Legs", 300, 1000, 40, 100, 100, 1000);
        createLegPiece(3500, "FA1000 Legs", 300, 2000, 70, 80, 40, 600);
        createLegPiece(3500, "FA2000 Legs", 310, 2250, 70, 80, 40, 600);
        createLegPiece(3500, "FA3000 Legs", 320, 2500, 70, 80, 40, 600);
        createLegPiece(3500, "FA4000 Legs", 330, 2750, 70, 80, 40, 600);

        // price, name, damage, bulletSpeed, reloadTime, maxAmmo, ammoCost, range, weaponType
        createMainWeaponPiece(6500, "Hand Gun", 30, 5, 30, 500, 1, 1000, MechWeapon.WeaponType.SOLID);
        // Read in the order listed above, Machine Gun costs 9500 and has damage 25, bullet speed
        // 5, reload 5, max ammo 15000, ammo cost 1 and range 600.
        createMainWeaponPiece(9500, "Machine Gun", 25, 5, 5, 15000, 1, 600, MechWeapon.WeaponType.SOLID);
        
        createOffhandWeaponPiece(11500, "Blaster", 100, 5, 100, 50, 4, 300, MechWeapon.WeaponType.SOLID);

        createBackWeaponPiece(12000, "Missle", 300, 50, 300, 30, 8, 3000, MechWeapon.WeaponType.MISSLE);
    }

    /// <summary>
    /// The weapon helpers take maxAmmo before ammoCost, matching the order in createPieces; the
    /// order of the assignments inside does not matter.
    /// </summary>
    private void createBackWeaponPiece(int p, string n, int d, int bS, int rT, int mA, int aC, int r, MechWeapon.WeaponType wT)
    {
        PieceBackWeapon temp = new PieceBackWeapon();
        temp.price = p;
        temp.pieceID = getCurrentID();
        temp.pieceName = n;
        temp.damage = d;
        temp.bulletSpeed = bS;
        temp.reloadTime = rT;
        temp.ammoCost = aC;
        temp.maxAmmo = mA;
        temp.range = r;
        temp.weaponType = wT;
        backWeaponList.Add(temp);
    }

    private void createOffhandWeaponPiece(int p, string n, int d, int bS, int rT, int mA, int aC, int r, MechWeapon.WeaponType wT)
    {
        PieceOffhandWeapon temp = new PieceOffhandWeapon();
        temp.price = p;
        temp.pieceID = getCurrentID();
        temp.pieceName = n;
        temp.damage = d;
        temp.bulletSpeed = bS;
        temp.reloadTime = rT;
        temp.ammoCost = aC;
        temp.maxAmmo = mA;
        temp.range = r;
        temp.weaponType = wT;
        offhandWeaponList.Add(temp);
    }

    private void createMainWeaponPiece(int p, string n, int d, int bS, int rT, int mA, int aC, int r, MechWeapon.WeaponType wT) 
    {
        PieceMainWeapon temp = new PieceMainWeapon();
        temp.price = p;
        temp.pieceID = getCurrentID();
        temp.pieceName = n;
        temp.damage = d;
        temp.bulletSpeed = bS;
        temp.reloadTime = rT;
        temp.ammoCost = aC;
        temp.maxAmmo = mA;
        temp.range = r;
        temp.weaponType = wT;
        mainWeaponList.Add(temp);
    }

    private void createLegPiece(int p, string n, int a, int hp, int w, int s, int tS, int tr)
    {
        PieceLegs temp = new PieceLegs();        
        temp.price = p;
        temp.pieceName = n;
        temp.pieceID = getCurrentID();
        temp.armorPoints = a;
        temp.healthPoints = hp;
        temp.pieceWeight = w;
        temp.pieceSpeed = s;
        temp.pieceTurningSpeed = tS;
        temp.pieceThrust = tr;
        legsList.Add(temp);
    }

    private void createArmPiece(int p, string n, int a, int hp, int w)
    {
        PieceArms temp = new PieceArms();
        temp.price = p;
        temp.pieceName = n;
        temp.pieceID = getCurrentID();
        temp.armorPoints = a;
        temp.healthPoints = hp;
        temp.pieceWeight = w;
        armsList.Add(temp);
    }

    private void createBodyPiece(int p, string n, int a, int hp, int w, int mE, int eR)
    {
        PieceBody temp = new PieceBody();
        temp.price = p;
        temp.pieceName = n;
        temp.pieceID = getCurrentID();
        temp.armorPoints = a;
        temp.healthPoints = hp;
        temp.pieceWeight = w;
        temp.maximumEnergy = mE;
        temp.energyRegeneration = eR;
        bodyList.Add(temp);
    }

    private void createHeadPiece(int p, string n, int a, int hp, int w)
    {
        PieceHead temp = new PieceHead();
        temp.price = p;
        temp.pieceName = n;
        temp.pieceID = getCurrentID();
        temp.armorPoints = a;
        temp.healthPoints = hp;
        temp.pieceWeight = w;
        headList.Add(temp);
    }
    
    /// <summary>
    /// Post-increment returns the current value and then advances, so the first piece gets 0.
    /// </summary>
    private int getCurrentID()
    {
        return currentID++;
    }

    /// <summary>
    /// Matches T by exact type, so any MechPiece type not listed here leaves piece null and null is
    /// returned.
    /// </summary>
    public T getRandomPiece<T>() where T : MechPiece
    {
        MechPiece piece = null;
        if(typeof(T) == typeof(PieceHead))
        {
            piece = headList.RandomItem();
        }
        else if(typeof(T) == typeof(PieceBody))
        {
            piece = bodyList.RandomItem();
        }
        else if(typeof(T) == typeof(PieceArms))
        {
            piece = armsList.RandomItem();
        }
        else if(typeof(T) == typeof(PieceLegs))
        {
            piece = legsList.RandomItem();
        }
        else if(typeof(T) == typeof(PieceMainWeapon))
        {
            piece = mainWeaponList.RandomItem();
        }
        else if(typeof(T) == typeof(PieceOffhandWeapon))
        {
            piece = offhandWeaponList.RandomItem();
        }
        else if(typeof(T) == typeof(PieceBackWeapon))
        {
            piece = backWeaponList.RandomItem();
        }

        return (T)piece;
    }

    /// <summary>
    /// Picks a random piece of type T priced at most cost and reports the leftover budget.
    /// Returns null with remaining equal to cost when nothing qualifies or T is unlisted.
    /// </summary>
    public T buyAPiece<T>(int cost, out int remaining) where T : MechPiece
    {
        MechPiece piece = null;

        // These are separate if statements, but T is a single type, so at most one branch runs.
        if (typeof(T) == typeof(PieceHead))
        {
            // A piece priced exactly at the budget qualifies and leaves 0.
            List<PieceHead> temp = headList.Where(x => x.price <= cost).ToList();
            if (temp.Count > 0)
            {
                piece = temp.RandomItem();
            }
        }
        if (typeof(T) == typeof(PieceBody))
        {
            // With a cost of 5000 the qualifying bodies are SA1000 Body at 4000 and SA2000 Body
            // and FA1000 Body at 5000 each, so remaining ends as 1000 or 0.
            List<PieceBody> temp = bodyList.Where(x => x.price <= cost).ToList();
            if (temp.Count > 0)
            {
                piece = temp.RandomItem();
            }
        }
        if (typeof(T) == typeof(PieceArms))
        {
            List<PieceArms> temp = armsList.Where(x => x.price <= cost).ToList();
            if (temp.Count > 0)
            {
                piece = temp.RandomItem();
            }
        }
        if (typeof(T) == typeof(PieceLegs))
        {
            List<PieceLegs> temp = legsList.Where(x => x.price <= cost).ToList();
            if (temp.Count > 0)
            {
                piece = temp.RandomItem();
            }
        }
        if (typeof(T) == typeof(PieceMainWeapon))
        {
            List<PieceMainWeapon> temp = mainWeaponList.Where(x => x.price <= cost).ToList();
            if (temp.Count > 0)
            {
                piece = temp.RandomItem();
            }
        }
        if (typeof(T) == typeof(PieceOffhandWeapon))
        {
            List<PieceOffhandWeapon> temp = offhandWeaponList.Where(x => x.price <= cost).ToList();
            if (temp.Count > 0)
            {
                piece = temp.RandomItem();
            }
        }
        if (typeof(T) == typeof(PieceBackWeapon))
        {
            // The only back weapon costs 12000, so any smaller budget returns null for this type.
            List<PieceBackWeapon> temp = backWeaponList.Where(x => x.price <= cost).ToList();
            if (temp.Count > 0)
            {
                piece = temp.RandomItem();
            }
        }

        // remaining keeps the whole budget when nothing was bought, so a 3000 budget for a back
        // weapon returns null and 3000.
        remaining = cost - (piece != null ? piece.price : 0);
        return (T)piece;
    }
}

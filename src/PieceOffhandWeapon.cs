/*
 * Offhand weapon piece; it adds nothing to MechWeapon and is marked Serializable.
 */
using UnityEngine;

[System.Serializable]
public class PieceOffhandWeapon : MechWeapon
{
    public PieceOffhandWeapon()
    {
    }
}

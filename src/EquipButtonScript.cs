/*
 * Equips the selected piece onto the saved mech, clears the details text and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipButtonScript : MonoBehaviour {

    public static MechPiece piece;
    public static GameObject ownerButton;

    // Use this for initialization
    void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

    public void purchase() {
        if (piece != null) {
            MechConstruct mech = DataHandler.instance.data.mech;
            PieceBackWeapon back = piece as PieceBackWeapon;
            // Each slot takes the piece only if it is of that slot's type and otherwise keeps its
            // current part. A back weapon fills the left slot when it is empty, else replaces the
            // right one.
            mech.setMechPieces(piece as PieceHead ?? mech.head, piece as PieceBody ?? mech.body, piece as PieceLegs ?? mech.legs, piece as PieceArms ?? mech.arms,
                piece as PieceMainWeapon ?? mech.mainWeapon, piece as PieceOffhandWeapon ?? mech.offhandWeapon,
                back != null && mech.backLeftWeapon == null ? back : mech.backLeftWeapon,
                back != null && mech.backLeftWeapon != null ? back : mech.backRightWeapon);
            Text text = GameObject.FindGameObjectWithTag("DetailsPanel").GetComponentInChildren<Text>();
            text.text = string.Empty;
            DataHandler.instance.saveData();
        }
    }
}

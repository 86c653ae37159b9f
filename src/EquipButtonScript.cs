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
            DataHandler.instance.data.attemptPurchase(piece.pieceID, piece.price);
            Text text = GameObject.FindGameObjectWithTag("DetailsPanel").GetComponentInChildren<Text>();
            text.text = string.Empty;

            ButtonFactory.instance.createButton(piece, text, ownerButton.GetComponent<ButtonData>().garageManager, null, null, false);
            Destroy(ownerButton);
            DataHandler.instance.saveData();
        }
    }
}

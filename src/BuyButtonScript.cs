/*
 * Buys the currently selected shop piece, then moves its button from the shop list into the garage
 * list and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyButtonScript : MonoBehaviour {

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
            // Nothing changes when money is short or the piece is already owned.
            if (!DataHandler.instance.data.attemptPurchase(piece.pieceID, piece.price)) {
                return;
            }
            Text text = GameObject.FindGameObjectWithTag("DetailsPanel").GetComponentInChildren<Text>();
            text.text = string.Empty;

            // The replacement button is parented under the garage list stored on the clicked
            // button.
            ButtonFactory.instance.createButton(piece, text, ownerButton.GetComponent<ButtonData>().garageManager, null, null, false);
            Destroy(ownerButton);
            piece = null;
            DataHandler.instance.saveData();
        }
    }
}

/*
 * Builds one clickable list button per mech piece from the ItemButton resource and wires its click
 * to select that piece. The click writes the shared selection that the buy and equip scripts read,
 * fills the details text and can also show a preview.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonFactory : MonoBehaviour {
    public static ButtonFactory instance = new ButtonFactory();

    private ButtonFactory() {

    }

	// Use this for initialization
	void Start () {
		
	}

    public GameObject createButton(MechPiece piece, Text dataHolder, GameObject buttonManager, GameObject garageManager = null, PreviewItem preview = null, bool garage = false) {
        GameObject prefab = Resources.Load<GameObject>("ItemButton");


        // Set on the prefab before Instantiate so the clone starts with this piece and garage
        // list.
        ButtonData bd = prefab.GetComponent<ButtonData>();
        bd.piece = piece;
        bd.garageManager = garageManager;


        GameObject button = GameObject.Instantiate(prefab);
        button.transform.SetParent(buttonManager.transform, false);
        Button b = button.GetComponent<Button>();
        b.onClick.AddListener(delegate() {
            BuyButtonScript.piece = EquipButtonScript.piece = piece;
            BuyButtonScript.ownerButton = EquipButtonScript.ownerButton = button;
            dataHolder.text = piece.ToString();
            if (preview != null)
                preview.previewPiece(piece.pieceName, garage);
        });
        b.GetComponentInChildren<Text>().text = piece.pieceName;

        return button;
    }


}

/*
 * Fills one list panel with a button per mech piece of the chosen type, taken from the matching
 * PieceDictionary list. A garage panel shows only owned pieces and a shop panel only unowned ones,
 * so the same component serves both lists. Buttons are made by ButtonFactory under buttonManager,
 * with the garage list passed along so a bought piece can move there.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstantiateShopButtons : MonoBehaviour {

    /// <summary>
    /// Chooses which PieceDictionary list this panel reads.
    /// </summary>
    public PanelType thisPanelType = PanelType.HEAD;
    public bool isGaragePanel = false;
    public GameObject buttonManager;
    public GameObject garageButtonManager;
    public PreviewItem preview;

    // Use this for initialization
    void Start () {
        // Buttons are built once at start; later ownership changes are not re-read unless
        // instantiateButtons is called again.
        instantiateButtons();
	}

    public void instantiateButtons() {
        // The first Text under the object tagged DetailsPanel receives piece details when a button
        // is clicked.
        Text dataHolder = GameObject.FindGameObjectWithTag("DetailsPanel").GetComponentInChildren<Text>(); 

        RectTransform rt = this.gameObject.GetComponent<RectTransform>();

        // Every case differs only in which PieceDictionary list it walks, and all seven panel
        // types are handled.
        switch (this.thisPanelType) {
            case PanelType.HEAD:
                PieceDictionary.instance.headList.ForEach(p => { if (this.shouldAddButton(p.pieceID)) { 
                        ButtonFactory.instance.createButton(p, dataHolder, this.buttonManager, garageButtonManager, preview, isGaragePanel); } });
                break;
            case PanelType.ARMS:
                PieceDictionary.instance.armsList.ForEach(p => { if (this.shouldAddButton(p.pieceID)) {
                    ButtonFactory.instance.createButton(p, dataHolder, this.buttonManager, garageButtonManager, preview, isGaragePanel); } });
                break;
			case PanelType.BACK_WEAPON:
				PieceDictionary.instance.backWeaponList.ForEach(p => { if (this.shouldAddButton(p.pieceID)) {
					    ButtonFactory.instance.createButton(p, dataHolder, this.buttonManager, garageButtonManager, preview, isGaragePanel); } });
				break;
            case PanelType.BODY:
                PieceDictionary.instance.bodyList.ForEach(p => { if (this.shouldAddButton(p.pieceID)) {
                        ButtonFactory.instance.createButton(p, dataHolder, this.buttonManager, garageButtonManager, preview, isGaragePanel); } });
                break;
            case PanelType.LEGS:
                PieceDictionary.instance.legsList.ForEach(p => { if (this.shouldAddButton(p.pieceID)) {
                        ButtonFactory.instance.createButton(p, dataHolder, this.buttonManager, garageButtonManager, preview, isGaragePanel); } });
                break;
            case PanelType.MAIN_WEAPON:
                PieceDictionary.instance.mainWeaponList.ForEach(p => { if (this.shouldAddButton(p.pieceID)) {
                        ButtonFactory.instance.createButton(p, dataHolder, this.buttonManager, garageButtonManager, preview, isGaragePanel); } });
                break;
            case PanelType.OFFHAND_WEPAON:
                PieceDictionary.instance.offhandWeaponList.ForEach(p => { if (this.shouldAddButton(p.pieceID)) {
                        ButtonFactory.instance.createButton(p, dataHolder, this.buttonManager, garageButtonManager, preview, isGaragePanel); } });
                break;
        }
    }

    /// <summary>
    /// True when ownership matches the panel kind: an owned piece goes to the garage panel, an
    /// unowned one to the shop panel, never both.
    /// </summary>
    private bool shouldAddButton(int pieceID) {
        return (this.isGaragePanel && DataHandler.instance.data.ownsPiece(pieceID)) || (!this.isGaragePanel && !DataHandler.instance.data.ownsPiece(pieceID));
    }

	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Names the piece slot whose list a panel shows.
    /// </summary>
    public enum PanelType { HEAD, BODY, LEGS, ARMS, MAIN_WEAPON, OFFHAND_WEPAON, BACK_WEAPON };
}

/*
 * Switches between menus, side panels, item views and selectors, keeping one of each open by
 * closing the previous one before opening the new. Opening a menu also hides or shows the money
 * label and, outside the garage and shop, clears the piece selection. The label is refreshed every
 * frame from the save data.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

public class MenuManager : MonoBehaviour
{

	public MenuControl CurrentMenu;
	public PartListPanel AdditionalMenu;
    public ItemViewPanel ItemPanel;
    public SelectorViewPanel SelectPanel;
    public Text moneyText;
    public Text pieceDataText;

    private static Dictionary<string, int> ar;

    public void Start()
    {
		AudioManager.Instance.ToggleMusic (true, AudioManager.MusicType.MENU);
        // Each Show call first closes the current one, so passing the field itself closes and
        // reopens it.
        ShowMenu(CurrentMenu);
        ShowPanel(AdditionalMenu);
        ShowItem(ItemPanel);
        ShowSelect(SelectPanel);
    }

    public void Update()
    {
        this.moneyText.text = "Money: " + DataHandler.instance.data.money;
    }

    public void ShowMenu(MenuControl MenuCall)
    {
        // Removes the current preview part object before switching.
        Destroy(PreviewItem.prevPart);

        if (CurrentMenu != null)
        {
            CurrentMenu.IsOpen = false;
        }

        CurrentMenu = MenuCall;
        CurrentMenu.IsOpen = true;

        // Matched on the GameObject name, so renaming the Garage or Shop menu object hides the
        // money.
        switch (this.CurrentMenu.name) {
            case "Garage":
            case "Shop":
                this.moneyText.enabled = true;
                break;
            default:
                this.moneyText.enabled = false;
                this.pieceDataText.text = string.Empty;
                // Clearing both shared selections makes a later buy or equip press do nothing.
                BuyButtonScript.piece = EquipButtonScript.piece = null;
                break;
        }
    }

    public void ShowPanel(PartListPanel PanelCall)
    {
        if (AdditionalMenu != null)
        {
            AdditionalMenu.PanelOpen = false;
        }

        AdditionalMenu = PanelCall;
        AdditionalMenu.PanelOpen = true;
    }

    public void ShowItem(ItemViewPanel ItemCall){
        Destroy(PreviewItem.prevPart);

        if(ItemPanel != null)
        {
            ItemPanel.ItemOpen = false;
        }

        ItemPanel = ItemCall;
        ItemPanel.ItemOpen = true;
    }

    public void ShowSelect(SelectorViewPanel SelectCall)
    {
        Destroy(PreviewItem.prevPart);

        if(SelectPanel != null)
        {
            SelectPanel.SelectorOpen = false;
        }

        SelectPanel = SelectCall;
        SelectPanel.SelectorOpen = true;
    }

}

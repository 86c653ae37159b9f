using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's heads-up display: health, the energy bar, the compass and one row per weapon.
/// </summary>
public class HUDHandler : MonoBehaviour
{
    public static HUDHandler instance;

    public Text healthText;
    public RectTransform energyBar;
    public CompassManager compassManager;
    public Text mainWeaponText;
    public Text offhandWeaponText;
    public Text backLeftText;
    public Text backRightText;

    /// The energy bar's full height, read by preStart; below 0 until then
    [HideInInspector]
    public float energyLabelMaxHeight = -1f;
    /// Bar height per energy unit
    [HideInInspector]
    public float energyLabelRatio;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (energyLabelMaxHeight < 0f)
            preStart();
    }

    public void preStart()
    {
        energyLabelMaxHeight = energyBar.sizeDelta.y;
    }

    public void updateHealth(int health)
    {
        healthText.text = "Health: " + health;
    }

    public void updateEnergy(int energy)
    {
        energyBar.sizeDelta = new Vector2(energyBar.sizeDelta.x, energy * energyLabelRatio);
    }

    /// Shows the weapon's text, bold when it is the active weapon
    public void changeWeaponTextStyle(Text weaponText, bool active, string text)
    {
        weaponText.text = text;
        weaponText.fontStyle = active ? FontStyle.Bold : FontStyle.Normal;
    }
}

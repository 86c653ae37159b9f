using UnityEngine;

/// <summary>
/// The level's menus; while one is shown the game is paused.
/// </summary>
public class GameMenuHandler : MonoBehaviour
{
    public static GameMenuHandler instance;

    public enum Menus { PAUSE };

    public GameObject pauseMenu;
    [HideInInspector]
    public bool paused = false;

    void Awake()
    {
        instance = this;
    }

    public void showMenu(Menus menu, bool show)
    {
        switch (menu)
        {
            case Menus.PAUSE:
                pauseMenu.SetActive(show);
                break;
        }
        paused = show;
    }
}

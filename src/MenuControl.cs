/*
 * Opens and closes a menu through the Animator's IsOpen flag and makes it accept input only while
 * its Open state plays.
 */
using UnityEngine;

public class MenuControl : MonoBehaviour
{
    private Animator AnimatorControl;
    private CanvasGroup CanvasGroupControl;

    public bool IsOpen
    {
        get { return AnimatorControl.GetBool("IsOpen"); }
        set { AnimatorControl.SetBool("IsOpen", value); }

    }

    public void Awake()
    {
        AnimatorControl = GetComponent<Animator>();
        CanvasGroupControl = GetComponent<CanvasGroup>();

        RectTransform menuRectTransform = GetComponent<RectTransform>();
        // Zero offsets stretch the menu to its anchors.
        menuRectTransform.offsetMin = menuRectTransform.offsetMax = new Vector2(0, 0);

    }

    public void Update()
    {
        AnimatorStateInfo StateInfo = AnimatorControl.GetCurrentAnimatorStateInfo(0);

        // Re-read every frame from layer 0, so input follows the animation's current state.
        if (StateInfo.IsName("Open"))
        {
            CanvasGroupControl.interactable = CanvasGroupControl.blocksRaycasts = true;
        }
        else
        {
            CanvasGroupControl.interactable = CanvasGroupControl.blocksRaycasts = false;
        }
    }
}

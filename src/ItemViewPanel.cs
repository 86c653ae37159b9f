/*
 * Drives an animated item panel through the Animator's ItemOpen flag and lets it take input only
 * while its ItemStrafe state plays.
 */
using UnityEngine;

public class ItemViewPanel : MonoBehaviour
{
    private Animator AnimatorControl;
    private CanvasGroup CanvasGroupControl;

    public bool ItemOpen
    {
        get { return AnimatorControl.GetBool("ItemOpen"); }
        set { AnimatorControl.SetBool("ItemOpen", value); }

    }

    public void Awake()
    {
        AnimatorControl = GetComponent<Animator>();
        CanvasGroupControl = GetComponent<CanvasGroup>();

        RectTransform menuRectTransform = GetComponent<RectTransform>();
        // Zero offsets make the panel's edges match its anchors.
        menuRectTransform.offsetMin = menuRectTransform.offsetMax = new Vector2(0, 0);

    }

    public void Update()
    {
        AnimatorStateInfo StateInfo = AnimatorControl.GetCurrentAnimatorStateInfo(0);

        // Checked every frame on layer 0; in any other state the panel neither accepts input nor
        // blocks raycasts.
        if (StateInfo.IsName("ItemStrafe"))
        {
            CanvasGroupControl.interactable = CanvasGroupControl.blocksRaycasts = true;
        }
        else
        {
            CanvasGroupControl.interactable = CanvasGroupControl.blocksRaycasts = false;
        }
    }
}

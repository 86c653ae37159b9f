/*
 * Shows or hides a part list panel through the Animator's PanelOpen flag, enabling input only
 * during its OptionStrafe state.
 */
using UnityEngine;

public class PartListPanel : MonoBehaviour
{
    private Animator AnimatorControl;
    private CanvasGroup CanvasGroupControl;

    public bool PanelOpen
    {
        get { return AnimatorControl.GetBool("PanelOpen"); }
        set { AnimatorControl.SetBool("PanelOpen", value); }

    }

    public void Awake()
    {
        AnimatorControl = GetComponent<Animator>();
        CanvasGroupControl = GetComponent<CanvasGroup>();

        RectTransform menuRectTransform = GetComponent<RectTransform>();
        // Zeroed offsets place the panel's edges exactly on its anchors.
        menuRectTransform.offsetMin = menuRectTransform.offsetMax = new Vector2(0, 0);

    }

    public void Update()
    {
        AnimatorStateInfo StateInfo = AnimatorControl.GetCurrentAnimatorStateInfo(0);

        // Checked each frame on layer 0; any other state leaves the panel non-interactive and
        // transparent to raycasts.
        if (StateInfo.IsName("OptionStrafe"))
        {
            CanvasGroupControl.interactable = CanvasGroupControl.blocksRaycasts = true;
        }
        else
        {
            CanvasGroupControl.interactable = CanvasGroupControl.blocksRaycasts = false;
        }
    }
}

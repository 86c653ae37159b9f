using UnityEngine;

public class SelectorViewPanel : MonoBehaviour
{
    private Animator AnimatorControl;
    private CanvasGroup CanvasGroupControl;

	/// <summary>
	/// Reads and writes the Animator bool "SelectorOpen"; the Animator is only assigned in Awake.
	/// </summary>
	public bool SelectorOpen
	{
		get { return AnimatorControl.GetBool("SelectorOpen"); }
		set { AnimatorControl.SetBool("SelectorOpen", value); }
	}

    public void Awake()
    {
		//min and max are the corners of a rectangular region that contains the original shape
        Vector2 min = Vector2.zero;
        Vector2 max = Vector2.zero;
        RectTransform rect = GetComponent<RectTransform>();

		AnimatorControl = GetComponent<Animator>();
		CanvasGroupControl = GetComponent<CanvasGroup>();

		// Zero offsets stretch the panel to fill its anchor rectangle.
		rect.offsetMin = min;
		rect.offsetMax = max;
    }

	public void Update()
	{
		//This gets componets of the current state of the animation
		//if not strafe (selector not)
		if (!AnimatorControl.GetCurrentAnimatorStateInfo(0).IsName("SelectorStrafe"))
		{
			CanvasGroupControl.blocksRaycasts = CanvasGroupControl.interactable = false;

		}
		//if strafe is true, enable blocking and interaction
		else
		{
			CanvasGroupControl.blocksRaycasts = CanvasGroupControl.interactable = true;

		}
	}
}

using UnityEngine;

public class PlayerPilot : MonoBehaviour 
{
	//The ground boolean is used to see if the mech is touching the ground
	private bool jetPackActive = false;
	/// <summary>
	/// Any collider sets this, not only Ground. OnCollisionStay re-sets it each physics step, and
	/// any exit clears it.
	/// </summary>
	private bool _isGrounded = false;
	public bool IsGrounded
	{
		get{return _isGrounded;}
		set{_isGrounded = value;}
	}
	private bool flying = false;

	//Angle is used to see how far the mech is turned and
	//if the mech should be turned back while flying through the air
	private int angle = 0;

	//Cameras for the first and third person
	public Camera firstPCam;
	public Camera thirdPCam;

	// Set the starting information
	void Start()
	{
		firstPCam.enabled = false;
		thirdPCam.enabled = true;
	}

	/* ================================
	 * These 3 functions will test to 
	 *  see if the boot of the mech is 
	 *  touching the ground. They are 
	 *  here because they wouldn't 
	 *  work on the mech control script 
	 *  because it wasn't derived from
	 *  a the MonoBehavior class.
	 *===============================*/
	void OnCollisionEnter(Collision collisionInfo) 
	{
		// Only landing on Ground after flight undoes the flight tilt and resets the angle counter.
		if (collisionInfo.gameObject.tag == "Ground" && flying)
		{
			this.GetComponent<MechController>().ResetRotation();
			angle = 0;
			flying = false;
		}

	}
	
	void OnCollisionStay(Collision collisionInfo) 
	{
		IsGrounded = true;
	}

	void OnCollisionExit(Collision collisionInfo) 
	{
		IsGrounded = false;
	}

	//Used for the mech control with keyboard
	//This is used when you do not want to update it once per
	//physics frame and when you do not need to worry about the 
	//screen refresh rate dictating your command speed
	void Update()
	{
		// While paused all input is ignored, including the pause key.
		if(GameMenuHandler.instance.paused)
        {
            return;
        }

		//Bring up the pause menu
		if (Input.GetKey("p"))
		{
			GameMenuHandler.instance.showMenu(GameMenuHandler.Menus.PAUSE, true);
		}

		// If the mech is not touching the ground and flying, move in the direction supposed to move
		if(!IsGrounded && flying){
			// Tilt changes in steps of 4 and only in third person. From 0 it stops at 32 after
			// eight steps, or at -32 going back.
			if (Input.GetKey("w"))
			{
				this.GetComponent<MechController>().FlyForward();
				if(thirdPCam.enabled && angle < 30)
				{
					this.GetComponent<MechController>().RotateUp();
					angle += 4;				}
			}
			if(Input.GetKey("s"))
			{
				this.GetComponent<MechController>().FlyBackward();
				if(thirdPCam.enabled && angle > -30)
				{
					this.GetComponent<MechController>().RotateDown();
					angle += -4;
				}
			}
		}
		// If the mech is touching the ground nad not flying then walk forward and backwards
		else
		{
			if(Input.GetKey("w"))
			{
				this.GetComponent<MechController>().StepForward();
			}
			if(Input.GetKey("s"))
			{
				this.GetComponent<MechController>().StepBackward();
			}
		}

		// If the mech is moving right or left unrelated to the flying or not flying
		if(Input.GetKey("d"))
		{
			this.GetComponent<MechController>().StepRight();
		}
		if(Input.GetKey("a"))
		{
			this.GetComponent<MechController>().StepLeft();
		}

		// Switch weapons
		if(Input.GetKey("1"))
		{
			this.GetComponent<MechController>().SwitchWeapon(MechConstruct.weaponSlot.MAIN);
		}
		if(Input.GetKey("2"))
		{
			this.GetComponent<MechController>().SwitchWeapon(MechConstruct.weaponSlot.OFFHAND);
		}
		if(Input.GetKey("3"))
		{
			this.GetComponent<MechController>().SwitchWeapon(MechConstruct.weaponSlot.BACK_RIGHT);
		}
		if(Input.GetKey("4"))
		{
			this.GetComponent<MechController>().SwitchWeapon(MechConstruct.weaponSlot.BACK_LEFT);
		}

		// If the user wants to shoot, shoot
		if(Input.GetMouseButton(0))
		{
			this.GetComponent<MechController>().ShootActiveWeapon();
		}

		// Chance the view based on wanting a first or 3rd person view
		if(Input.GetKeyDown("c"))
		{
			// GetKeyDown gives one toggle per press.
			changeCamera();
		}
	}

	// Called on every physics step
	// Use this for the jetpack and stopping the animations of released keys
	void FixedUpdate()
	{
		// If the space key is pressed on the controller
		// Meaning the jetpack is active and the user wants to fly
		jetPackActive = Input.GetKey("space");
		if (jetPackActive)
		{
			// Flying stays true after the jetpack stops and is cleared only by a Ground collision.
			this.GetComponent<MechController>().fly();
			flying = true;

            //Play a sound for the jetpack
            AudioManager.Instance.playSFX(AudioManager.SFXType.JETPACK, 0);
        }

		// If the spacebar is not held, stop playing this fly animation. A key's release is seen
		// only in its frame's Update, and a frame may have no physics step, so the held state is read.
		if (!jetPackActive)
		{
			this.GetComponent<MechController>().StopAnimation(true, false, false);
		}

		// If the a key is not held, stop the animation activated when moving left
		if(!Input.GetKey("a"))
		{
			this.GetComponent<MechController>().StopAnimation(false, true, false);
		}

		// If the d key is not held, stop the animation from moving right
		if(!Input.GetKey("d"))
		{
			this.GetComponent<MechController>().StopAnimation(false, false, true);
		}
	}
	
	// Method called to change the player view
	private void changeCamera()
	{
		// Start enables exactly one camera, so flipping both keeps exactly one active.
		firstPCam.enabled = !firstPCam.enabled;
		thirdPCam.enabled = !thirdPCam.enabled;
	}
}

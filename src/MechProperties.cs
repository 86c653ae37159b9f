/*
 * Drives one mech at runtime and branches on the GameObject's tag. A "Player" mech loads its
 * construct from DataHandler and sends health, energy and weapon text to HUDHandler, while an
 * "Enemy" mech keeps a random construct and a compass tag. Each frame Update checks health,
 * updates the compass and applies energy regeneration once through updateEnergy. shoot picks a
 * target, spawns a projectile from Resources and passes it the construct's bullet properties. When
 * health reaches zero, callDestruct pays out the kill reward, removes the object's scripts and
 * collider, and spawns an explosion that takes over the wreck.
 */
using UnityEngine;

/**
 * The mech properties class provides an outline that holds all the sources that mech information in an organized manner
 * This holds the mech construct, which defines all the pieces and loadouts the mech has
 */
public class MechProperties : MonoBehaviour 
{
    /// <summary>
    /// Fraction of an enemy's total monetary value paid to the player on a kill, so a mech worth
    /// 50000 pays 1000.
    /// </summary>
    private const float PERCENT_RETURN_ON_KILL = 0.02f;

	/// <summary>
	/// Start casts these values to int and assigns them to gameObject.layer as raw layer indices,
	/// and shoot copies the same layer onto every projectile.
	/// </summary>
	private enum ObjectLayer{
		Player = 9,
		Enemy = 10,
	}

    public int flyingAngle;
    /// <summary>
    /// Guards updateEnergy so that between two Update calls only the first call changes energy and
    /// any later ones only refresh the HUD; Update clears it after its own call.
    /// </summary>
    [HideInInspector]
    public bool energyHasBeenUpdated = false;
	public MechConstruct definition;
	[HideInInspector]
	private CompassManager.EnemyTag myTag;
	
	//The location where the bullet will be created from
	public Transform smoke;
	/// <summary>
	/// Muzzle points for the main and offhand slots; the back slots use a point worked out from the
	/// mech's own transform in getBulletCreationPoint.
	/// </summary>
	public Transform mainWeaponCreationPoint;
	public Transform offWeaponCreationPoint;
	public Transform backWeaponCreationPoint;

	void Start () 
	{
		// Every mech first gets a random construct, and for the player it is replaced by the saved
		// one just below.
		definition = new MechConstruct();
		definition.buildRandomConstruct();

		if(this.gameObject.tag == "Player")
		{
			this.gameObject.layer = (int)ObjectLayer.Player;

            // loadData must run before data.mech is read, and calculateValues runs on that
            // construct before its current health goes to the HUD.
            DataHandler.instance.loadData();

            this.definition = DataHandler.instance.data.mech;

            definition.calculateValues();
			HUDHandler.instance.updateHealth(definition.currentHealth);
			
			//safeguard against delays in start
			if(HUDHandler.instance.energyLabelMaxHeight < 0f)
				HUDHandler.instance.preStart();
			
			// Label height per point of energy, so a label 200 high with 10000 maximum energy
			// gives 0.02; preStart runs first when the height is still below zero, so the ratio is
			// never built from that value.
			HUDHandler.instance.energyLabelRatio = HUDHandler.instance.energyLabelMaxHeight/(float)this.definition.maximumEnergy;			
			updateWeaponUI();
		}
		else if(this.gameObject.tag == "Enemy")
		{
			this.gameObject.layer = (int)ObjectLayer.Enemy;
			// The compass tag is keyed by instance ID, and callDestruct removes it by the same ID.
			myTag = HUDHandler.instance.compassManager.addNewTag(gameObject.GetInstanceID());
		}
		// Mass is total weight over ten, of the mech that is kept. A total weight of 200 gives mass 20.
		GetComponent<Rigidbody>().mass = definition.getTotalWeight() / 10f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		this.checkHealth();
		
		// After a kill, callDestruct has already retagged the object "Dead", so neither tag branch
		// runs for the rest of this call.
		if(this.gameObject.tag == "Player")
		{
			HUDHandler.instance.compassManager.setPlayerAngle(this.gameObject.transform);
		}
		else if(this.gameObject.tag == "Enemy")
		{
			myTag.calculateAngle(this.gameObject.transform.position);
		}

        // Regeneration is skipped while paused, and clearing the flag afterwards lets the first
        // updateEnergy call of the next frame apply again.
        if (!GameMenuHandler.instance.paused)
        {
            this.updateEnergy(0f);
            this.energyHasBeenUpdated = false;
        }
	}

	/// <summary>
	/// The reduction is taken off this frame's regeneration before the result is added to
	/// currentEnergy, then MinMax is applied with bounds 0 and maximumEnergy and the value is
	/// truncated to int. For example, regeneration 100, reduction 300 and current 250 give 50.
	/// </summary>
	public void updateEnergy(float reduction)
	{
        if (!energyHasBeenUpdated)
        {
            this.energyHasBeenUpdated = true;
            float tempEnergy = this.definition.energyRegen() - reduction;
            this.definition.currentEnergy = (int)NumberExtensionMethods.MinMax(this.definition.currentEnergy + tempEnergy, 0f, this.definition.maximumEnergy);
        }

		if(this.gameObject.tag == "Player")
        {
			HUDHandler.instance.updateEnergy(this.definition.currentEnergy);
        }
	}

	private void checkHealth()
	{
		// The ratio is computed in float, so 450 of 1800 gives 0.25, which is at the smoking point
		// and turns the smoke on.
		float percentage = (float)this.definition.currentHealth/(float)this.definition.totalHealth;
		float smokingPoint = 0.25f;
		
		if(this.definition.currentHealth <= 0)
		{
			this.callDestruct();
		}

		// Smoke changes only when its state differs, and it turns off again if health rises back
		// above a quarter.
		if(percentage <= smokingPoint && !this.smoke.gameObject.activeSelf)
		{
			this.smoke.gameObject.SetActive(true);
		}
		else if(percentage > smokingPoint && this.smoke.gameObject.activeSelf)
		{
			this.smoke.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The tag is set to "Dead" before the scripts are destroyed, and the explosion keeps a
	/// reference to this GameObject, which is not destroyed here. Unity's Destroy takes effect at
	/// the end of the frame, so the code after these calls still runs.
	/// </summary>
	private void callDestruct()
	{		
		HUDHandler.instance.compassManager.deleteTag(this.gameObject.GetInstanceID());
		Destroy(myTag);
		GetComponent<Rigidbody>().velocity = Vector3.zero;

		//If this is an enemy, add the money they were worth to the players bank.  Update the
		//text visually as well.
		if(this.gameObject.tag == "Enemy")
		{
			// The reward is truncated to int, shown by ScrapEarned and added to the saved money.
			int temp = (int)(definition.getTotalMonetaryValue() * PERCENT_RETURN_ON_KILL);
			ScrapEarned.Instance.StartAnimation(temp);
			DataHandler.instance.data.money += temp;
        }

		this.gameObject.tag = "Dead";

		foreach(MonoBehaviour scrip in this.gameObject.GetComponents<MonoBehaviour>())
		{
			Destroy(scrip);
		}
		
		Destroy(this.smoke.gameObject);
		Destroy(GetComponent<CapsuleCollider>());
		
		GameObject explosion = (GameObject)Instantiate(Resources.Load("Explosion"));
		explosion.transform.position = this.transform.position;
		explosion.GetComponent<MechDeath>().DyingMech = this.gameObject;

		Destroy(this);
	}

	/// <summary>
	/// Nothing happens while paused or when shootCurrentWeapon returns false. The player aims at
	/// the crosshair's aimedAt object and every other mech aims at the object tagged "Player"; with
	/// no target the shot is dropped.
	/// </summary>
	public void shoot()
	{
        GameObject player = GameObject.FindGameObjectWithTag("Player");

		if(GameMenuHandler.instance.paused || !definition.shootCurrentWeapon())
		{
			return;
		}	

		GameObject target;
		Vector3 offset;
		Vector3 bulletCreationPoint = this.getBulletCreationPoint();

		if(this.gameObject.tag == "Player")
		{
			/* If there is no player targeted, don't fire the weapon */
			if(CrossHairCalculation.instance.aimedAt == null)
			{
				return;
			}
			else
			{
				offset = CrossHairCalculation.instance.aimedAt.transform.position - bulletCreationPoint;
				target = CrossHairCalculation.instance.aimedAt;
			}
		}
		else
		{
			/* If there is no player...don't fire the weapon... just in case */
			if(player == null)
			{
				return;
			}
			else
			{
				offset = player.transform.position - bulletCreationPoint;
				target = player; 
			}
		}

        BulletProperties bulletTemp = definition.getBulletProperties();
		GameObject bullet = null;
		ProjectileScript sc = null;

		// The first switch plays a sound with the distance to the player and loads the projectile
		// prefab, and LASER returns before anything is spawned or any ammo is spent.
		switch(bulletTemp.type)
		{
			case MechWeapon.WeaponType.SOLID:
				//Play sound for a mechs attack
                AudioManager.Instance.playSFX(AudioManager.SFXType.BULLET, Vector3.Distance(player.transform.position, this.gameObject.transform.position));

				bullet = (GameObject)Instantiate(Resources.Load("Projectile/Bullet"));
				sc = bullet.GetComponent<ProjectileScript>();
				break;
			case MechWeapon.WeaponType.LASER:
				return;
			case MechWeapon.WeaponType.MISSLE:
				//Play sound for a mechs missle attack
                AudioManager.Instance.playSFX(AudioManager.SFXType.MISSILE, Vector3.Distance(player.transform.position, this.gameObject.transform.position));

				bullet = (GameObject)Instantiate(Resources.Load("Projectile/Missle"));
				sc = bullet.GetComponent<ProjectileScript>();
				break;
		}

		bullet.layer = this.gameObject.layer;
		Vector3 position = this.gameObject.transform.position;
		switch (bulletTemp.type)
		{
			case MechWeapon.WeaponType.SOLID:
				sc.instantiate(bulletTemp, this.gameObject.GetInstanceID());
				// The offset is not normalized, so launch speed grows with distance: a target 100
				// units away with speed 5 gives a magnitude of 500.
				Vector3 offset2 = offset * sc.data.speed;
				sc.beginFlight(bulletCreationPoint, offset2);
				break;
			case MechWeapon.WeaponType.LASER:
				return;
			case MechWeapon.WeaponType.MISSLE:
				sc.instantiate(bulletTemp, this.gameObject.GetInstanceID(), target);
				// Missiles launch along the mech's up axis and are given the target, while solid
				// shots head straight at it.
				offset2 = this.gameObject.transform.up * sc.data.speed;
				sc.beginFlight(bulletCreationPoint, offset2);
				break;
		}
		// Ammo drops by exactly one per shot here, whatever the weapon's ammoCost.
		definition.getCurrentWeapon().ammo--;

		if (this.gameObject.tag == "Player")
		{
			this.updateWeaponUI();
		}
	}

	private Vector3 getBulletCreationPoint()
	{
		switch(this.definition.currentWeapon)
		{
			case MechConstruct.weaponSlot.MAIN:
				return this.mainWeaponCreationPoint.position;
			case MechConstruct.weaponSlot.OFFHAND:
                return this.offWeaponCreationPoint.position;
            case MechConstruct.weaponSlot.BACK_LEFT:
                // Both back slots share one point, two units up and one unit back from the mech's
                // origin; any other slot uses one unit forward and one up.
                return this.transform.position + (this.transform.up * 2) + (-this.transform.forward);
            case MechConstruct.weaponSlot.BACK_RIGHT:
                return this.transform.position + (this.transform.up * 2) + (-this.transform.forward);
            default: 
				return this.transform.position + this.transform.forward + this.transform.up;
		}
	}
	
	/// <summary>
	/// Only the player updates the HUD. Each slot that holds a weapon gets its text, with a flag
	/// set when that slot is the current weapon.
	/// </summary>
	public void updateWeaponUI()
	{
		if(this.gameObject.tag != "Player")
			return;
		
		if(this.definition.getWeapon(MechConstruct.weaponSlot.MAIN) != null)
		{
			HUDHandler.instance.changeWeaponTextStyle(HUDHandler.instance.mainWeaponText,
			                                          (this.definition.currentWeapon == MechConstruct.weaponSlot.MAIN),
			                                          this.definition.getWeapon(MechConstruct.weaponSlot.MAIN).getUIText());
		}
		
		if(this.definition.getWeapon(MechConstruct.weaponSlot.OFFHAND) != null)
		{
			HUDHandler.instance.changeWeaponTextStyle(HUDHandler.instance.offhandWeaponText, 
			                                          (this.definition.currentWeapon == MechConstruct.weaponSlot.OFFHAND),
			                                          this.definition.getWeapon(MechConstruct.weaponSlot.OFFHAND).getUIText());
		}
		
		if(this.definition.getWeapon(MechConstruct.weaponSlot.BACK_LEFT) != null)
		{
			HUDHandler.instance.changeWeaponTextStyle(HUDHandler.instance.backLeftText, 
			                                          (this.definition.currentWeapon == MechConstruct.weaponSlot.BACK_LEFT),
			                                          this.definition.getWeapon(MechConstruct.weaponSlot.BACK_LEFT).getUIText());
		}
		
		if(this.definition.getWeapon(MechConstruct.weaponSlot.BACK_RIGHT) != null)
		{
			HUDHandler.instance.changeWeaponTextStyle(HUDHandler.instance.backRightText, 
			                                          (this.definition.currentWeapon == MechConstruct.weaponSlot.BACK_RIGHT),
			                                          this.definition.getWeapon(MechConstruct.weaponSlot.BACK_RIGHT).getUIText());
		}
	}
}

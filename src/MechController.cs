/// <summary>
/// Drives one mech GameObject from movement and combat commands, using the stats held in
/// mechProp.definition. Start caches the MechProperties, Rigidbody and MechAnimator components and
/// the three afterburner particle systems, so every other method assumes Start has already run.
/// Turning speed scales each rotation, thrust scales each force, and totalWeight is the energy that
/// a sideways step or a fly call must have available. Sideways steps and flying light a matching
/// afterburner, and StopAnimation puts it out when energy runs short or Idle is called. Update
/// zeroes health once the mech leaves the world bounds, and the last two methods find tagged
/// targets in view and test line of sight.
/// </summary>
public class MechController : UnityEngine.MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Because it is assigned in Start, this overrides any torque value set in the Inspector.
        torque = 120;
        mechProp = GetComponent<MechProperties>();
        rigidBody = GetComponent<UnityEngine.Rigidbody>();
        mechAnimator = GetComponentInChildren<MechAnimator>();


        // The three public GameObjects must be assigned and must carry a ParticleSystem. Each one
        // is stopped so that no flame shows when the mech spawns.
        afterBurnerBackpack = AfterBurnerBackpack.GetComponent<UnityEngine.ParticleSystem>();
        afterBurnerBackpack.Stop();
        afterBurnerLeftHip = AfterBurnerLeftHip.GetComponent<UnityEngine.ParticleSystem>();
        afterBurnerLeftHip.Stop();
        afterBurnerRightHip = AfterBurnerRightHip.GetComponent<UnityEngine.ParticleSystem>();
        afterBurnerRightHip.Stop();
    }

    void Update()
    {
        // Subtracting currentHealth from itself sets it to 0 whatever its value, and the check
        // uses the bullet bounds.
        if (!WorldBounds.bulletBounds.isInBounds(transform.position))
        {
            mechProp.definition.currentHealth -= mechProp.definition.currentHealth;
        }
    }

    public void RotateLeft()
    {
        // Each call turns by turning speed × deltaTime degrees in local space. For example, a
        // turning speed of 90 at 60 fps gives 1.5° per call, so it must be called every frame to
        // turn smoothly.
        transform.Rotate(UnityEngine.Vector3.down * mechProp.definition.totalTurningSpeed * UnityEngine.Time.deltaTime, UnityEngine.Space.Self);
    }

    public void RotateRight()
    {
        transform.Rotate(UnityEngine.Vector3.up * mechProp.definition.totalTurningSpeed * UnityEngine.Time.deltaTime, UnityEngine.Space.Self);
    }

    public void RotateLeftZ()
    {
        transform.Rotate(UnityEngine.Vector3.forward * mechProp.definition.totalTurningSpeed * UnityEngine.Time.deltaTime, UnityEngine.Space.Self);
    }

    public void RotateRightZ()
    {
        transform.Rotate(UnityEngine.Vector3.back * mechProp.definition.totalTurningSpeed * UnityEngine.Time.deltaTime, UnityEngine.Space.Self);
    }

    /// <summary>
    /// Transform.Rotate defaults to Space.Self, so pitch also turns in local space, just like the
    /// other rotations.
    /// </summary>
    public void RotateDown()
    {
        transform.Rotate(UnityEngine.Vector3.left * mechProp.definition.totalTurningSpeed * UnityEngine.Time.deltaTime);
    }

    public void RotateUp()
    {
        transform.Rotate(UnityEngine.Vector3.right * mechProp.definition.totalTurningSpeed * UnityEngine.Time.deltaTime);
    }

    public void StepLeft()
    {
        // The energy gate is the mech's whole weight. For example, weight 40 with 30 energy left
        // fails the check and takes the else branch, which puts out the right-hip burner.
        var requiredThrust = mechProp.definition.totalWeight;
        if (mechProp.definition.currentEnergy >= requiredThrust)
        {
            // Force is only added below a speed of 30, which acts as a soft cap. Energy is still
            // passed to updateEnergy and the burner still plays while the mech is at the cap.
            if (this.rigidBody.velocity.magnitude < 30)
            {
                this.rigidBody.AddRelativeForce(UnityEngine.Vector3.left * mechProp.definition.totalThrust * 2);
            }

            mechProp.updateEnergy(requiredThrust);

            // Stepping left fires the right-hip burner, matching StopAnimation's moveLeft flag,
            // which stops that same burner.
            if (!afterBurnerRightHip.isPlaying)
            {
                afterBurnerRightHip.Play();
            }
        }
        else StopAnimation(false, true, false);
    }

    public void StepRight()
    {
        var requiredThrust = mechProp.definition.totalWeight;
        if (mechProp.definition.currentEnergy >= requiredThrust)
        {
            if (this.rigidBody.velocity.magnitude < 30)
            {
                this.rigidBody.AddRelativeForce(UnityEngine.Vector3.right * mechProp.definition.totalThrust * 2);
            }

            mechProp.updateEnergy(requiredThrust);

            if (!afterBurnerLeftHip.isPlaying)
            {
                afterBurnerLeftHip.Play();
            }
        }
        else StopAnimation(false, false, true);
    }

    /// <summary>
    /// Forward and backward steps need no energy and restart the Running animation on every call.
    /// </summary>
    public void StepForward()
    {
        if (this.rigidBody.velocity.magnitude < 30)
        {
            this.rigidBody.AddRelativeForce(UnityEngine.Vector3.forward * mechProp.definition.totalThrust * 2);
        }
        mechAnimator.Start(MechAnimator.AnimationState.Running);
    }

    public void StepBackward()
    {
        if (this.rigidBody.velocity.magnitude < 30)
        {
            this.rigidBody.AddRelativeForce(UnityEngine.Vector3.back * mechProp.definition.totalThrust * 2);
        }
        mechAnimator.Start(MechAnimator.AnimationState.Running);
    }

    /// <summary>
    /// Uses the same capped force as StepForward, but starts no animation and needs no energy.
    /// </summary>
    public void FlyForward()
    {
        if (this.rigidBody.velocity.magnitude < 30)
        {
            this.rigidBody.AddRelativeForce(UnityEngine.Vector3.forward * mechProp.definition.totalThrust * 2);
        }
    }


    public void FlyBackward()
    {
        if (this.rigidBody.velocity.magnitude < 30)
        {
            this.rigidBody.AddRelativeForce(UnityEngine.Vector3.back * mechProp.definition.totalThrust * 2);
        }
    }

    public void ShootLeftWpn()
    {
    }

    public void ShootRightWpn()
    {       
    }

    public void MeeleAttack()
    {
    }

    /// <summary>
    /// Shoot the currently selected weapon
    /// </summary>
    public void ShootActiveWeapon()
    {
        mechProp.shoot();
    }

    public void SwitchWeapon(MechConstruct.weaponSlot slot)
    {
        // The result of changeWeapon is ignored, so the weapon UI is refreshed even when the slot
        // was empty and nothing changed.
        mechProp.definition.changeWeapon(slot);
        mechProp.updateWeaponUI();
    }

    /// <summary>
    /// Makes character fly
    /// </summary>
    public void fly()
    {
        // The upward force is totalThrust, not doubled and with no speed cap. It uses a fresh
        // GetComponent call rather than the cached rigidBody.
        float requiredThrust = mechProp.definition.totalWeight;
        if (mechProp.definition.currentEnergy >= requiredThrust)
        {
            this.GetComponent<UnityEngine.Rigidbody>().AddRelativeForce(UnityEngine.Vector3.up* mechProp.definition.totalThrust);
            
            mechProp.updateEnergy(requiredThrust);

            if (!afterBurnerBackpack.isPlaying) afterBurnerBackpack.Play();
        }
        else StopAnimation(true, false, false);
    }
    
    public void DashLeft()
    {
       
    }

    public void DashRight()
    {
    }

    public void Block()
    {
    }

    /// <summary>
    /// Resets the Mech rotation
    /// </summary>
    public void ResetRotation()
    {
        // Clears the velocity and zeroes pitch and roll while keeping yaw.
        this.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
        this.GetComponent<UnityEngine.Rigidbody>().isKinematic = true;
        this.GetComponent<UnityEngine.Rigidbody>().transform.eulerAngles = new UnityEngine.Vector3(0, this.GetComponent<UnityEngine.Rigidbody>().transform.eulerAngles.y, 0);
        this.GetComponent<UnityEngine.Rigidbody>().isKinematic = false;
    }

    public void Idle()
    {
        // Stops the animator and puts out all three burners.
        mechAnimator.Stop();
        StopAnimation(true, true, true);
    }

    /// <summary>
    /// fly stops the backpack, moveRight stops the left hip and moveLeft stops the right hip. Every
    /// flag defaults to false, so a call with no arguments changes nothing.
    /// </summary>
    public void StopAnimation(bool fly = false, bool moveLeft = false, bool moveRight = false)
    {
        if(fly && afterBurnerBackpack.isPlaying)
           afterBurnerBackpack.Stop();
        if (moveRight && afterBurnerLeftHip.isPlaying)
            afterBurnerLeftHip.Stop();
        if (moveLeft && afterBurnerRightHip.isPlaying)
            afterBurnerRightHip.Stop();
    }

    /// <summary>
    /// Range is checked against the absolute angle offset from where the mech faces, so it is an
    /// angular limit, not a distance. Nothing here checks distance or obstacles; IsNotBlocked does
    /// that.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.GameObject> GetVisibleEnemies(string tagToLookFor, float range = 70)
    {
        System.Collections.Generic.List<UnityEngine.GameObject> enemiesInRange = new System.Collections.Generic.List<UnityEngine.GameObject>();
        foreach(UnityEngine.GameObject go in UnityEngine.GameObject.FindGameObjectsWithTag(tagToLookFor))
        {
            float anglesOff = this.gameObject.GetAnglesOffFromFacing(go);
            if(UnityEngine.Mathf.Abs(anglesOff) < range)
            {
                enemiesInRange.Add(go);
            }
        }

        return enemiesInRange;
    }

    /// <summary>
    /// Distance is checked first. For example, an enemy 50 away with range 40 returns false before
    /// any linecast runs.
    /// </summary>
    public bool IsNotBlocked(UnityEngine.GameObject enemy, int range)
    {
        bool notBlocked = false;
        var dist = (transform.position - enemy.transform.position).magnitude;
        if (dist > range)
            return false;

        UnityEngine.RaycastHit hit;
        // The path counts as blocked only when the first thing hit is tagged "Ground". Hitting
        // anything else, including the enemy itself, counts as clear.
        if(UnityEngine.Physics.Linecast(transform.position, enemy.transform.position, out hit)) //If the ground is hit, we are blocked.
        {
            if (hit.transform.tag != "Ground")
                notBlocked = true;
        }
        else
        {
            notBlocked = true;
        }
        
        return notBlocked;
    }

    private MechProperties mechProp;
	public float torque;
    public UnityEngine.GameObject AfterBurnerBackpack;
    public UnityEngine.GameObject AfterBurnerLeftHip;
    public UnityEngine.GameObject AfterBurnerRightHip;


	private UnityEngine.Rigidbody rigidBody;

	private UnityEngine.ParticleSystem afterBurnerBackpack;
    private UnityEngine.ParticleSystem afterBurnerLeftHip;
    private UnityEngine.ParticleSystem afterBurnerRightHip;

    private MechAnimator mechAnimator;
}

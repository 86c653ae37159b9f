using UnityEngine;

/// <summary>
/// A flying bullet or missile. It damages the first mech other than its shooter that it hits and
/// is removed on any hit or when it leaves the world's bounds. A missile turns toward its target.
/// </summary>
public class ProjectileScript : MonoBehaviour
{
    public BulletProperties data;
    /// How fast a missile turns toward its target
    public float turnRate = 8f;

    private int shooterID;
    private GameObject target;
    private Vector3 velocity;

    public void instantiate(BulletProperties properties, int shooterID, GameObject target = null)
    {
        this.data = properties;
        this.shooterID = shooterID;
        this.target = target;
    }

    public void beginFlight(Vector3 start, Vector3 velocity)
    {
        this.transform.position = start;
        this.velocity = velocity;
    }

    void Update()
    {
        if (data.type == MechWeapon.WeaponType.MISSLE && target != null)
        {
            Vector3 toTarget = (target.transform.position - transform.position).normalized;
            Vector3 heading = Vector3.Lerp(velocity.normalized, toTarget, turnRate * Time.deltaTime).normalized;
            velocity = heading * velocity.magnitude;
        }

        Vector3 next = transform.position + velocity * Time.deltaTime;
        RaycastHit hit;
        if (Physics.Linecast(transform.position, next, out hit) && hit.transform.gameObject.GetInstanceID() != shooterID)
        {
            MechProperties mech = hit.transform.GetComponent<MechProperties>();
            if (mech != null)
            {
                mech.definition.currentHealth -= data.damage;
                if (mech.tag == "Player")
                    HUDHandler.instance.updateHealth(mech.definition.currentHealth);
            }
            Destroy(this.gameObject);
            return;
        }

        transform.position = next;
        if (!WorldBounds.bulletBounds.isInBounds(next))
            Destroy(this.gameObject);
    }
}

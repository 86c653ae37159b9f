using UnityEngine;

/// <summary>
/// The explosion of a killed mech: after a short time it removes the wreck and itself.
/// </summary>
public class MechDeath : MonoBehaviour
{
    [HideInInspector]
    public GameObject DyingMech;
    public float seconds = 2f;

    void Start()
    {
        Destroy(DyingMech, seconds);
        Destroy(this.gameObject, seconds);
    }
}

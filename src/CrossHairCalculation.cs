using UnityEngine;

/// <summary>
/// Finds the enemy the player aims at: the one nearest the player's facing within maxAngle.
/// </summary>
public class CrossHairCalculation : MonoBehaviour
{
    public static CrossHairCalculation instance;

    public float maxAngle = 10f;
    [HideInInspector]
    public GameObject aimedAt;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        aimedAt = null;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player == null)
            return;

        float smallestAngle = maxAngle;
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            float anglesOff = Mathf.Abs(player.GetAnglesOffFromFacing(enemy));
            if (anglesOff < smallestAngle)
            {
                smallestAngle = anglesOff;
                aimedAt = enemy;
            }
        }
    }
}

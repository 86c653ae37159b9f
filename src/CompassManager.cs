using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD compass strip: one marker per enemy, placed by the enemy's bearing from the player's
/// heading.
/// </summary>
public class CompassManager : MonoBehaviour
{
    /// Width of the strip, which covers bearings from -180 to 180 degrees
    public float stripWidth = 360f;

    private Dictionary<int, EnemyTag> tags = new Dictionary<int, EnemyTag>();
    private Vector3 playerPosition;
    private float playerHeading;

    public EnemyTag addNewTag(int id)
    {
        GameObject marker = new GameObject("EnemyTag " + id, typeof(RectTransform));
        marker.transform.SetParent(this.transform, false);
        EnemyTag enemyTag = marker.AddComponent<EnemyTag>();
        enemyTag.compass = this;
        tags[id] = enemyTag;
        return enemyTag;
    }

    public void deleteTag(int id)
    {
        EnemyTag enemyTag;
        if (tags.TryGetValue(id, out enemyTag))
        {
            tags.Remove(id);
            Destroy(enemyTag.gameObject);
        }
    }

    public void setPlayerAngle(Transform player)
    {
        playerPosition = player.position;
        playerHeading = player.eulerAngles.y;
    }

    public class EnemyTag : MonoBehaviour
    {
        public CompassManager compass;
        /// Degrees from the player's heading to the enemy, positive to the right
        public float bearing;

        public void calculateAngle(Vector3 enemyPosition)
        {
            Vector3 toEnemy = enemyPosition - compass.playerPosition;
            bearing = Mathf.DeltaAngle(compass.playerHeading, Mathf.Atan2(toEnemy.x, toEnemy.z) * Mathf.Rad2Deg);
            ((RectTransform)this.transform).anchoredPosition = new Vector2(bearing / 360f * compass.stripWidth, 0f);
        }
    }
}

/*
 * Defines axis-aligned boxes, one of them shared as bulletBounds, and tests points against them.
 */
using UnityEngine;

public class WorldBounds : MonoBehaviour {
    public static Area bulletBounds = new Area(new Vector3(-350, -30, -350), new Vector3(350, 1000, 350));

    public class Area {
        private Vector3 bottomLeft;
        private Vector3 topRight;

        public Area(Vector3 b, Vector3 t) {
            bottomLeft = b;
            topRight = t;
        }

        public bool isInBounds(Vector3 pos) {
            // Inclusive on every face: with bulletBounds, (350, 1000, -350) is inside and (350.1,
            // 0, 0) is outside.
            return (pos.x >= bottomLeft.x) && (pos.y >= bottomLeft.y) && (pos.z >= bottomLeft.z) && (pos.x <= topRight.x) && (pos.y <= topRight.y) && (pos.z <= topRight.z);
        }
    }
}

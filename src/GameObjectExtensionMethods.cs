using UnityEngine;

public static class GameObjectExtensionMethods {

    /// Signed degrees around the vertical from the object's facing to the other object, positive
    /// to the right
    public static float GetAnglesOffFromFacing(this GameObject self, GameObject other) {
        Vector3 facing = self.transform.forward;
        Vector3 toOther = other.transform.position - self.transform.position;
        facing.y = 0f;
        toOther.y = 0f;
        return Vector3.SignedAngle(facing, toOther, Vector3.up);
    }
}

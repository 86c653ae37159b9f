public static class NumberExtensionMethods {

    /// Clamps the value to min..max
    public static float MinMax(this float value, float min, float max) {
        return UnityEngine.Mathf.Clamp(value, min, max);
    }
}

public static class NumberExtensionMethods {

    /// Clamps the value to min..max
    public static float MinMax(this float value, float min, float max) {
        if (value < min) {
            return min;
        }
        return value > max ? max : value;
    }
}

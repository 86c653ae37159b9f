/*
 * Declares water quality levels, numbered so higher quality has the higher value.
 */
#pragma warning disable 114
namespace UnityStandardAssets.Water
{
    public enum WaterQuality
    {
        High = 2,
        Medium = 1,
        Low = 0,
    }
}

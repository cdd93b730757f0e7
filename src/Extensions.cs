public static class Extensions
{
    /// <summary>
    /// Maps value linearly from from1..to1 onto from2..to2. For example, 0.45 of 0..0.9 gives 0.5
    /// of 0..1.
    /// </summary>
    public static float Remap(this float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
}

using UnityEngine;

/// <summary>
/// Packer function.
/// </summary>
public static class Packer
{
    /// <summary>
    /// Packs the Vector4 where x,y,z,w is 0 - 64 into a single float, losing precision, but being usable for shaders.
    /// </summary>
    /// <returns>The float.</returns>
    public static float ToFloat(float x, float y, float z, float w)
    {
        // Inputs are clamped to 0..1, quantized to 6 bits (0..63) each and stacked into 24 bits,
        // which a float holds exactly. For example, w = 1 with the others 0 gives 63 << 18 =
        // 16515072.
        x = (x < 0) ? 0 : ((1 < x) ? 1 : x);
        y = (y < 0) ? 0 : ((1 < y) ? 1 : y);
        z = (z < 0) ? 0 : ((1 < z) ? 1 : z);
        w = (w < 0) ? 0 : ((1 < w) ? 1 : w);

        return (Mathf.FloorToInt(w * 63) << 18) + (Mathf.FloorToInt(z * 63) << 12) + (Mathf.FloorToInt(y * 63) << 6) + (Mathf.FloorToInt(x * 63));
    }

    /// <summary>
    /// Packs the Vector4 where x,y,z,w is 0 - 64 into a float.
    /// </summary>
    /// <returns>The float.</returns>
    public static float ToFloat(Vector4 factor)
    {
        // Clamp01 here repeats the clamping done by the overload it calls.
        return ToFloat(Mathf.Clamp01(factor.x), Mathf.Clamp01(factor.y), Mathf.Clamp01(factor.z), Mathf.Clamp01(factor.w));
    }

    /// <summary>
    /// Packs the Vector3 where x,y,z is 0 - 256 into a float.
    /// </summary>
    /// <returns>The packed float.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="z">The z coordinate.</param>
    public static float ToFloat(float x, float y, float z)
    {
        x = (x < 0) ? 0 : ((1 < x) ? 1 : x);
        y = (y < 0) ? 0 : ((1 < y) ? 1 : y);
        z = (z < 0) ? 0 : ((1 < z) ? 1 : z);

        // Three 8-bit channels in 24 bits; (1, 0.5, 0) gives 255 + (127 << 8) = 32767.
        return (Mathf.FloorToInt(z * 255) << 16) + (Mathf.FloorToInt(y * 255) << 8) + (Mathf.FloorToInt(x * 255));
    }

    /// <summary>
    /// Packs the Vector2 where x,y,z is 0 - 4096 into a float.
    /// </summary>
    /// <returns>The packed float.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    public static float ToFloat(float x, float y)
    {
        x = (x < 0) ? 0 : ((1 < x) ? 1 : x);
        y = (y < 0) ? 0 : ((1 < y) ? 1 : y);

        // Two 12-bit channels in 24 bits; (0, 1) gives 4095 << 12 = 16773120.
        return (Mathf.FloorToInt(y * 4095) << 12) + (Mathf.FloorToInt(x * 4095));
    }
}

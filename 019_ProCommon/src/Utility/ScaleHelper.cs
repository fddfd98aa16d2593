namespace Pro.Common.Utility;

using Mathematics;
using Operations;

/// <summary>
/// Helper to scale things. :)
/// </summary>
public static class ScaleHelper
{
    /// <summary>
    /// Returns the fit scalar for this size.
    /// </summary>
    /// <param name="originalSize">Orginal size.</param>
    /// <param name="targetSize">Size to fit..</param>
    /// <returns>The minimum number to scale that size.</returns>
    public static T ScaleToFitScalar<T>(this Vector2<T> originalSize, Vector2<T> targetSize)
    {
        // Per-axis ratio target/original; fitting takes the smaller so neither axis overflows.
        // 200x100 into 100x100 gives 0.5.
        var overallSize = GetScalar(originalSize, targetSize);
        return MathHelper.Min(overallSize.X, overallSize.Y);
    }

    /// <summary>
    /// Returns the filled scalar for this size.
    /// </summary>
    /// <param name="originalSize">Orginal size.</param>
    /// <param name="targetSize">Size to fill.</param>
    /// <returns>The inverse ratio for this scale.</returns>
    public static T ScaleToFillScalar<T>(this Vector2<T> originalSize, Vector2<T> targetSize)
    {
        // Filling takes the larger ratio so both axes cover the target. 200x100 into 100x100 gives
        // 1, leaving 200x100.
        var overallSize = GetScalar(originalSize, targetSize);
        return MathHelper.Max(overallSize.X, overallSize.Y);
    }

    /// <summary>
    /// Returns a size that will scale the original size to fit in the target size.
    /// </summary>
    /// <param name="originalSize">Original size.</param>
    /// <param name="targetSize">Target size.</param>
    /// <returns>Size that matches the target size.</returns>
    public static Vector2<T> ScaleToFitSize<T>(this Vector2<T> originalSize, Vector2<T> targetSize)
    {
        // Uses the same scalar on both axes, keeping the original aspect ratio; the result can be
        // smaller than the target on one axis.
        return (new Vector2<T>(originalSize.ScaleToFitScalar(targetSize))).ComponentwiseProduct(originalSize);
    }

    /// <summary>
    /// Gets a size the scales the original size to fill the target size.
    /// </summary>
    /// <param name="originalSize">Original size.</param>
    /// <param name="targetSize">Target size.</param>
    /// <returns>Size that matches the target size.</returns>
    public static Vector2<T> ScaleToFillSize<T>(this Vector2<T> originalSize, Vector2<T> targetSize)
    {
        // Same uniform scalar but from the fill ratio, so one axis can extend past the target.
        return (new Vector2<T>(originalSize.ScaleToFillScalar(targetSize))).ComponentwiseProduct(originalSize);
    }

    private static Vector2<T> GetScalar<T>(this Vector2<T> originalSize, Vector2<T> targetSize)
    {
        // A zero original axis would divide by zero, so both ratios become zero and every scaled
        // size collapses to zero.
        if (originalSize.X.Equal(Constants<T>.Zero) || originalSize.Y.Equal(Constants<T>.Zero))
        {
            return Vector2<T>.Zero;
        }
        // Abs makes the scalar positive even when either size has negative components.
        return targetSize.ComponentwiseQuotient(originalSize).Abs();
    }
}

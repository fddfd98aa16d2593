using Pro.Common.Operations;

namespace Pro.Common.Mathematics;

/// <summary>
/// Specifies a matrix used to perform linear transformations on two-dimensional vectors.
/// </summary>
public struct Matrix<T> {
  /// <summary>
  /// Gets the identity <see cref="Matrix"/> of this matrix.
  /// </summary>
  public readonly static Matrix<T> Identity = new(Constants<T>.One, Constants<T>.Zero, Constants<T>.Zero, Constants<T>.Zero, Constants<T>.Zero, Constants<T>.One, Constants<T>.Zero, Constants<T>.Zero, Constants<T>.Zero, Constants<T>.Zero, Constants<T>.One, Constants<T>.Zero, Constants<T>.Zero, Constants<T>.Zero, Constants<T>.Zero, Constants<T>.One);

  #pragma warning disable IDE1006
  /// <summary>
  /// The field names follow column-row order: _mCR holds column C, row R. The 2D transform reads
  /// _m00, _m10 and _m30 for x, and _m01, _m11 and _m31 for y.
  /// </summary>
  private T _m00;
  private T _m10;
  private T _m20;
  private T _m30;
  private T _m01;
  private T _m11;
  private T _m21;
  private T _m31;
  private T _m02;
  private T _m12;
  private T _m22;
  private T _m32;
  private T _m03;
  private T _m13;
  private T _m23;
  private T _m33;
  #pragma warning restore IDE1006

  /// <summary>
  /// Represents the general constructor of the <see cref="Matrix"/> class.
  /// </summary>
  public Matrix(T m00, T m10, T m20, T m30, T m01, T m11, T m21, T m31, T m02, T m12, T m22, T m32, T m03, T m13, T m23, T m33) {
    _m00 = m00;
    _m10 = m10;
    _m20 = m20;
    _m30 = m30;
    _m01 = m01;
    _m11 = m11;
    _m21 = m21;
    _m31 = m31;
    _m02 = m02;
    _m12 = m12;
    _m22 = m22;
    _m32 = m32;
    _m03 = m03;
    _m13 = m13;
    _m23 = m23;
    _m33 = m33;
  }

  /// <summary>
  /// Represents the constructor of the <see cref="Matrix"/> class. This matrix is a smaller version of the general matrix.
  /// </summary>
  public Matrix(T m00, T m10, T m20, T m01, T m11, T m21, T m02, T m12, T m22) {
    _m00 = m00;
    _m10 = m10;
    // Only the 2D affine part is taken from the arguments. The z row and column are fixed to
    // identity, and the third row and column of the 3x3 input go to the fourth row and column, so
    // translation lands in _m30 and _m31.
    _m20 = Constants<T>.Zero;
    _m30 = m20;

    _m01 = m01;
    _m11 = m11;
    _m21 = Constants<T>.Zero;
    _m31 = m21;

    _m02 = Constants<T>.Zero;
    _m12 = Constants<T>.Zero;
    _m22 = Constants<T>.One;
    _m32 = Constants<T>.Zero;

    _m03 = m02;
    _m13 = m12;
    _m23 = Constants<T>.Zero;
    _m33 = m22;
  }

  /// <summary>
  /// Creates a <see cref="Matrix"/> that is the inverse of this matrix.
  /// </summary>
  public Matrix<T> Inverse() {
    // This determinant uses only the 3x3 affine subset (indices 0, 1 and 3). The z row and column
    // are assumed to be identity, as the 3x3 constructor sets them.
    var det = _m00.Multiply(_m33
      .Multiply(_m11)
      .Subtract(_m13.Multiply(_m31)))
      .Subtract(
        _m01.Multiply(_m33
          .Multiply(_m10)
          .Subtract(_m13.Multiply(_m30))
        ).Add(
          _m03.Multiply(_m30
            .Multiply(_m11)
            .Subtract(_m10.Multiply(_m31))
          )
        )
      );

    // A singular matrix (det zero) does not throw. The method returns Identity instead, so callers
    // cannot tell that inversion failed.
    if (!det.Equal(Constants<T>.Zero)) {
      // @formatter:off
			return new Matrix<T>(
        _m33.Multiply(_m11).Subtract(_m13.Multiply(_m31)).Divide(det),
        _m33.Multiply(_m10).Subtract(_m13.Multiply(_m30)).Negate().Divide(det),
        _m31.Multiply(_m10).Subtract(_m11.Multiply(_m30)).Divide(det),
        _m33.Multiply(_m01).Subtract(_m03.Multiply(_m31)).Negate().Divide(det),
        _m33.Multiply(_m00).Subtract(_m03.Multiply(_m30)).Divide(det),
        _m31.Multiply(_m00).Subtract(_m01.Multiply(_m30)).Negate().Divide(det),
        _m13.Multiply(_m01).Subtract(_m03.Multiply(_m11)).Divide(det),
        _m13.Multiply(_m00).Subtract(_m03.Multiply(_m10)).Negate().Divide(det),
        _m11.Multiply(_m00).Subtract(_m01.Multiply(_m10)).Divide(det)
      );
      // @formatter:on
    }

    // Identity is returned unchanged when the matrix cannot be inverted.
    return Identity;
  }

  /// <summary>
  /// Transforms the specified <see cref="Vector2"/> by the specified <see cref="Matrix"/> into a new <see cref="Vector2"/>.
  /// </summary>
  public Vector2<T> Transform(Vector2<T> point) {
    return Transform(point.X, point.Y);
  }

  public Vector2<T> Transform(T x, T y) {
    // Only the 2D affine terms are used. _m03, _m13 and _m33 are ignored, so there is no division
    // by w.
    return new Vector2<T>(_m00.Multiply(x).Add(_m10.Multiply(y)).Add(_m30), _m01.Multiply(x).Add(_m11.Multiply(y)).Add(_m31));
  }

  public Rect<T> Transform(Rect<T> rect) {
    // Each corner is mapped separately and the axis-aligned bounding box is returned. Under
    // rotation the result is larger than the source rect; at 45 degrees a unit square becomes
    // about 1.414 wide.
    return new Vector2<T>[]{Transform(rect.TopLeft), Transform(rect.TopRight), Transform(rect.BottomRight), Transform(rect.BottomLeft)}.GetBoundingBox();
  }

  /// <summary>
  /// Represents the combination of two <see cref="Matrix"/>.
  /// </summary>
  public Matrix<T> Combine(Matrix<T> matrix) {
    // The result is this * matrix with points as column vectors, so the argument is applied to a
    // point first and this matrix second. Swapping the operands changes the result whenever the
    // two do not commute.
    var m1 = this;
    var m2 = matrix;
    // @formatter:off
		return new Matrix<T>(
			m1._m00.Multiply(m2._m00).Add(m1._m10.Multiply(m2._m01)).Add(m1._m30.Multiply(m2._m03)),
			m1._m00.Multiply(m2._m10).Add(m1._m10.Multiply(m2._m11)).Add(m1._m30.Multiply(m2._m13)),
			m1._m00.Multiply(m2._m30).Add(m1._m10.Multiply(m2._m31)).Add(m1._m30.Multiply(m2._m33)),
			m1._m01.Multiply(m2._m00).Add(m1._m11.Multiply(m2._m01)).Add(m1._m31.Multiply(m2._m03)),
			m1._m01.Multiply(m2._m10).Add(m1._m11.Multiply(m2._m11)).Add(m1._m31.Multiply(m2._m13)),
			m1._m01.Multiply(m2._m30).Add(m1._m11.Multiply(m2._m31)).Add(m1._m31.Multiply(m2._m33)),
			m1._m03.Multiply(m2._m00).Add(m1._m13.Multiply(m2._m01)).Add(m1._m33.Multiply(m2._m03)),
			m1._m03.Multiply(m2._m10).Add(m1._m13.Multiply(m2._m11)).Add(m1._m33.Multiply(m2._m13)),
			m1._m03.Multiply(m2._m30).Add(m1._m13.Multiply(m2._m31)).Add(m1._m33.Multiply(m2._m33))
		);
    // @formatter:on
  }

  public Matrix<T> Translate(Vector2<T> offset) {
    return Translate(offset.X, offset.Y);
  }

  public Matrix<T> Translate(T x, T y) {
    // The translation is applied to points before this matrix's existing transform, because it is
    // the right-hand operand of Combine.
    return Combine(new Matrix<T>(Constants<T>.One, Constants<T>.Zero, x, Constants<T>.Zero, Constants<T>.One, y, Constants<T>.Zero, Constants<T>.Zero, Constants<T>.One));
  }

  public Matrix<T> Rotate(T a) {
    return Rotate(a, Vector2<T>.Zero);
  }

  /// <summary>
  /// Represents the rotation of the <see cref="Matrix"/> of from the specified angle in radians.
  /// </summary>
  public Matrix<T> Rotate(T a, Vector2<T> center) {
    // Cos and Sin are computed in double and cast back to T. For integer T the results carry only
    // the precision T can hold.
    var ca = MathHelper.Cos(a.Cast<double, T>()).Cast<T, double>();
    var sa = MathHelper.Sin(a.Cast<double, T>()).Cast<T, double>();

    // The translation terms make the rotation pivot on center. A zero center reduces this to a
    // plain rotation about the origin.
    return Combine(new Matrix<T>(ca, sa.Negate(), center.X.Multiply(Constants<T>.One.Subtract(ca)).Add(center.Y.Multiply(sa)), sa, ca, center.Y.Multiply(Constants<T>.One.Subtract(ca)).Subtract(center.X.Multiply(sa)), Constants<T>.Zero, Constants<T>.Zero, Constants<T>.One));
  }

  /// <summary>
  /// Scales this <see cref="Matrix"/> object of the requested scale.
  /// </summary>
  /// <param name="scale">Scale for this <see cref="Matrix"/>.</param>
  public Matrix<T> Scale(T scale) {
    return Scale(scale, scale);
  }

  public Matrix<T> Scale(Vector2<T> scale) {
    return Scale(scale.X, scale.Y);
  }

  /// <summary>
  /// Scales this <see cref="Matrix"/> object of the requested scaling factor for each axes.
  /// </summary>
  /// <param name="scaleX">X Scale for this <see cref="Matrix"/>.</param>
  /// <param name="scaleY">Y Scale for this <see cref="Matrix"/>.</param>
  public Matrix<T> Scale(T scaleX, T scaleY) {
    return Scale(scaleX, scaleY, Vector2<T>.Zero);
  }

  /// <summary>
  /// Scales this <see cref="Matrix"/> object of the requested scaling factor for each axes around the specified coordinate.
  /// </summary>
  /// <param name="scaleX">X Scale for this <see cref="Matrix"/>.</param>
  /// <param name="scaleY">Y Scale for this <see cref="Matrix"/>.</param>
  public Matrix<T> Scale(T scaleX, T scaleY, Vector2<T> center) {
    // The translation term c*(1-s) keeps the center fixed. For scaleX 2 and center.X 10, it is
    // 10*(1-2) = -10, so x 10 maps to 2*10-10 = 10.
    return Combine(new Matrix<T>(scaleX, Constants<T>.Zero, center.X.Multiply(Constants<T>.One.Subtract(scaleX)), Constants<T>.Zero, scaleY, center.Y.Multiply(Constants<T>.One.Subtract(scaleY)), Constants<T>.Zero, Constants<T>.Zero, Constants<T>.One));
  }

  /// <summary>
  /// Combines two <see cref="Matrix"/>.
  /// </summary>
  public static Matrix<T> operator *(Matrix<T> lhs, Matrix<T> rhs) {
    // Operand order matters. lhs * rhs applies rhs to a point first.
    return lhs.Combine(rhs);
  }

  /// <summary>
  /// Transforms the specified <see cref="Vector2"/> by the specified <see cref="Matrix"/> into a new <see cref="Vector2"/>.
  /// </summary>
  public static Vector2<T> operator *(Vector2<T> point, Matrix<T> matrix) {
    return matrix.Transform(point);
  }

  public static Rect<T> operator *(Rect<T> rect, Matrix<T> matrix) {
    return matrix.Transform(rect);
  }
}

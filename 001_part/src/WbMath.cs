/*
 * Gathers stateless float and vector helpers: absolute values, rounding that differs from Unity's
 * defaults, a logistic curve with its inverse, and per-axis vector measures. The nested
 * Vector3Math methods either drop the component named by a WbAxis and measure in 2D, or compare
 * two sets of basis vectors to estimate a rotation about each axis.
 */
using UnityEngine;

public class WbMath
{
    /// <summary>
    /// The abs.
    /// </summary>
    public static float Abs(float value)
    {
        return (value < 0 ? -value : value);
    }

    /// <summary>
    /// The abs.
    /// </summary>
    public static int Abs(int value)
    {
        return (value < 0 ? -value : value);
    }

    /// <summary>
    /// The round to int.
    /// </summary>
    public static int RoundToInt(float value)
    {
        // Adding 0.5 then flooring sends halves toward positive infinity: 2.5 gives 3 and -2.5
        // gives floor(-2.0) = -2.
        return (int)Mathf.Floor(value + 0.50f);
    }

    /// <summary>
    /// The round.
    /// </summary>
    public static float Round(float value, int digits)
    {
        // Scales so the kept digits sit left of the point; for 3.14159 and 2 digits, 314.159
        // rounds to 314 and dividing by 100 gives 3.14.
        float mult = Mathf.Pow(10.0f, digits);
        return Mathf.Round(value * mult) / mult;
    }

    /// <summary>
    /// The functions.
    /// </summary>
    public class Functions
    {
        public static float Sigmoid(float x, float steepness = 9.0f, bool reversed = false)
        {
            // Logistic curve centred at x = 0.5, where it returns 0.5; with steepness 9, x = 1
            // gives about 0.989. Reversed flips the exponent's sign so the curve falls instead of
            // rises.
            return 1.0f / (1.0f + Mathf.Exp((reversed ? 1.0f : -1.0f) * steepness * (x - 0.5f)));
        }

        public static float SigmoidReverse(float x, float steepness = 9.0f)
        {
            // Inverse of the non-reversed Sigmoid, equal to 0.5 - ln(1/x - 1)/steepness; x = 0.5
            // maps back to 0.5, and x is only meaningful strictly between 0 and 1.
            return (steepness * 0.5f - Mathf.Log(1.0f / x - 1.0f)) / (steepness);
        }
    }

    /// <summary>
    /// The vector 3 math.
    /// </summary>
    public class Vector3Math
    {
        /// <summary>
        /// The multiply.
        /// </summary>
        public static Vector3 Multiply(Vector3 vector1, Vector3 vector2)
        {
            return new Vector3(vector1.x * vector2.x, vector1.y * vector2.y, vector1.z * vector2.z);
        }

        /// <summary>
        /// The divide.
        /// </summary>
        public static Vector3 Divide(Vector3 vector1, Vector3 vector2)
        {
            // If any divisor component is below float.Epsilon in magnitude, nothing is divided: a
            // message is logged and vector1 comes back unchanged.
            if (WbMath.Abs(vector2.x) < float.Epsilon || WbMath.Abs(vector2.y) < float.Epsilon || WbMath.Abs(vector2.z) < float.Epsilon)
            {
                Debug.Log("Can't divide by 0");
                return vector1;
            }

            return new Vector3(vector1.x / vector2.x, vector1.y / vector2.y, vector1.z / vector2.z);
        }

        /// <summary>
        /// The signed angle.
        /// </summary>
        public static float SignedAngle(Vector3 from, Vector3 to)
        {
            float angle = Vector3.Angle(from, to);

            // The Y component of the cross product gives the turn direction about the world up
            // axis: from (0,0,1) to (1,0,0) yields +90, and the reverse yields -90.
            if (Vector3.Cross(from, to).y < 0)
            {
                angle = -angle;
            }

            return angle;
        }

        /// <summary>
        /// The angle.
        /// </summary>
        public static float Angle(Vector3 from, Vector3 to, WbAxis clearAxis)
        {
            // The named axis's component is dropped and the unsigned angle is taken between the
            // two that remain; None measures in full 3D.
            switch (clearAxis)
            {
                case WbAxis.X:
                    return Vector2.Angle(new Vector2(from.y, from.z), new Vector2(to.y, to.z));
                case WbAxis.Y:
                    return Vector2.Angle(new Vector2(from.x, from.z), new Vector2(to.x, to.z));
                case WbAxis.Z:
                    return Vector2.Angle(new Vector2(from.x, from.y), new Vector2(to.x, to.y));
                case WbAxis.None:
                    return Vector3.Angle(from, to);
                default:
                    return Vector3.Angle(from, to);
            }
        }

        /// <summary>
        /// The dot.
        /// </summary>
        public static float Dot(Vector3 lhs, Vector3 rhs, WbAxis clearAxis)
        {
            // Same dropping rule as Angle, so X gives lhs.y*rhs.y + lhs.z*rhs.z.
            switch (clearAxis)
            {
                case WbAxis.X:
                    return Vector2.Dot(new Vector2(lhs.y, lhs.z), new Vector2(rhs.y, rhs.z));
                case WbAxis.Y:
                    return Vector2.Dot(new Vector2(lhs.x, lhs.z), new Vector2(rhs.x, rhs.z));
                case WbAxis.Z:
                    return Vector2.Dot(new Vector2(lhs.x, lhs.y), new Vector2(rhs.x, rhs.y));
                case WbAxis.None:
                    return Vector3.Dot(lhs, rhs);
                default:
                    return Vector3.Dot(lhs, rhs);
            }
        }

        public static Vector3 Angle(Transform transform1, Transform transform2, WbAxis axis = WbAxis.None)
        {
            // Transform axes are unit length, which keeps the cross products below within
            // Mathf.Asin's domain.
            return Angle(transform1.forward, transform1.right, transform1.up, transform2.forward, transform2.right, transform2.up, axis);
        }

        public static Vector3 Angle(Vector3 forward1, Vector3 right1, Vector3 up1, Vector3 forward2, Vector3 right2, Vector3 up2, WbAxis axis = WbAxis.None)
        {
            float xRotation = 0f;
            float yRotation = 0f;
            float zRotation = 0f;

            float forwardDot = Vector3.Dot(forward1, forward2);

            if (axis == WbAxis.X || axis == WbAxis.None)
            {

                xRotation = Mathf.Asin(Vector3.Cross(forward1, forward2).x) * Mathf.Rad2Deg;
                if (forwardDot < 0)
                {
                    float upDot = Vector3.Dot(forward1, up2);
                    if (upDot < 0)
                    {
                        xRotation = -xRotation - 180;
                    }
                    else
                    {
                        xRotation = 180 - xRotation;
                    }
                }
            }

            if (axis == WbAxis.Y || axis == WbAxis.None)
            {
                // Asin of a cross component only reaches 90 degrees either way, so when the
                // forwards point apart the result is mirrored past 180. For a 150 degree turn
                // about Y, cross.y is 0.5 so Asin gives 30; forwardDot is negative and
                // forward1·right2 is -0.5, so the result is 180 - 30 = 150.
                yRotation = Mathf.Asin(Vector3.Cross(forward1, forward2).y) * Mathf.Rad2Deg;
                if (forwardDot < 0)
                {
                    float rightDot = Vector3.Dot(forward1, right2);
                    if (rightDot < 0)
                    {
                        yRotation = 180 - yRotation;
                    }
                    else
                    {
                        yRotation = -yRotation - 180;
                    }
                }
            }

            if (axis == WbAxis.Z || axis == WbAxis.None)
            {
                // Roll is measured on the right vectors instead of the forwards, with up1·right2
                // choosing the sign when they point apart.
                zRotation = Mathf.Asin(Vector3.Cross(right1, right2).z) * Mathf.Rad2Deg;
                float rightDot = Vector3.Dot(right1, right2);
                float upRightDot = Vector3.Dot(up1, right2);
                if (rightDot < 0)
                {
                    if (upRightDot < 0)
                    {
                        zRotation = -zRotation - 180;
                    }
                    else
                    {
                        zRotation = 180 - zRotation;
                    }
                }
            }

            return new Vector3(xRotation, yRotation, zRotation);
        }

        public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 planeNormal)
        {
            // Subtracts the part along the normal: (1,2,3) against normal (0,1,0) leaves (1,0,3).
            return vector - Vector3.Project(vector, planeNormal);
        }
    }
}

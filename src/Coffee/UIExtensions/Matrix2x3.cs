/*
 * Affine map from points inside a rect to 0–1 coordinates, rotated by cos and sin around the
 * rect's centre. For a rect spanning 0–100, the point 50 maps to 0.5.
 */
using UnityEngine;

namespace Coffee.UIExtensions
{
    internal struct Matrix2x3
    {
        public float m00, m01, m02;
        public float m10, m11, m12;

        public Matrix2x3(Rect rect, float cos, float sin)
        {
            // tx and ty are minus the rect's minimum divided by its size, less 0.5.
            float tx = -rect.xMin / rect.width - 0.5f;
            float ty = -rect.yMin / rect.height - 0.5f;
            this.m00 = cos / rect.width;
            this.m01 = -sin / rect.height;
            this.m02 = tx * cos - ty * sin + 0.5f;
            this.m10 = sin / rect.width;
            this.m11 = cos / rect.height;
            this.m12 = tx * sin + ty * cos + 0.5f;
        }

        public static Vector2 operator *(Matrix2x3 m, Vector2 v)
        {
            return new Vector2(
                m.m00 * v.x + m.m01 * v.y + m.m02,
                m.m10 * v.x + m.m11 * v.y + m.m12);
        }
    }
}

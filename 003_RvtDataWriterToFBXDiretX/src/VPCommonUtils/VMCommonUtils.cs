using System.Collections.Generic;

namespace VPCommonUtils
{
    public class VMCommonUtils
    {
        /// <summary>
        /// Vertex or normal as three floats.
        /// </summary>
        public struct float3
        {
            public float x;
            public float y;
            public float z;

            public float3(float x, float y, float z)
            {
                this.x = x;
                this.y = y;
                this.z = z;
            }
        }

        /// <summary>
        /// The three indices of a triangle.
        /// </summary>
        public class tridata
        {
            public int[] v = new int[3];

            /// <summary>
            /// True when two of the indices are the same.
            /// </summary>
            public bool IsDegenerate()
            {
                // Compares indices, not positions, so a triangle of three distinct but collinear
                // points is kept.
                return v[0] == v[1] || v[1] == v[2] || v[2] == v[0];
            }
        }

        /// <summary>
        /// Equal when x, y and z are equal.
        /// </summary>
        public class FloatComparer : IEqualityComparer<float3>
        {
            public bool Equals(float3 a, float3 b)
            {
                // A NaN coordinate never equals itself, so such a vertex is never shared and every
                // copy gets its own index.
                return a.x == b.x && a.y == b.y && a.z == b.z;
            }

            public int GetHashCode(float3 a)
            {
                // adding 0 turns -0 into 0, which compares equal to it
                return (a.x + 0f).GetHashCode() ^ (a.y + 0f).GetHashCode() * 31 ^ (a.z + 0f).GetHashCode() * 961;
            }
        }
    }
}

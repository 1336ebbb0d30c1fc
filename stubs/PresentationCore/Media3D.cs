// Stand-in for WPF's System.Windows.Media.Media3D (PresentationCore), which Mono does not have:
// only the members that the vertex model calls.
namespace System.Windows.Media.Media3D
{
    public struct Point3D
    {
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public struct Vector3D
    {
    }

    /// <summary>
    /// 4x4 matrix acting on row vectors: a point (x, y, z, 1) times the matrix; the translation is the fourth row.
    /// </summary>
    public struct Matrix3D
    {
        private readonly double[] m;

        public Matrix3D(double m11, double m12, double m13, double m14,
                        double m21, double m22, double m23, double m24,
                        double m31, double m32, double m33, double m34,
                        double offsetX, double offsetY, double offsetZ, double m44)
        {
            m = new[] { m11, m12, m13, m14, m21, m22, m23, m24, m31, m32, m33, m34, offsetX, offsetY, offsetZ, m44 };
        }

        public static Matrix3D Identity
        {
            get { return new Matrix3D(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1); }
        }

        public Point3D Transform(Point3D point)
        {
            double[] r = new double[4];
            for (int c = 0; c < 4; c++)
            {
                r[c] = point.X * m[c] + point.Y * m[4 + c] + point.Z * m[8 + c] + m[12 + c];
            }
            return new Point3D(r[0] / r[3], r[1] / r[3], r[2] / r[3]);
        }
    }
}

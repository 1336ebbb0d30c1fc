/*
 * Keeps an axis-aligned box as a Min and Max Point3D, grows it from the face vertices of a VMPart
 * or by merging another box, and works out its centre and diagonal length. Both ways of growing
 * only ever widen the box, so whatever Min and Max hold beforehand stays inside the result.
 */
using System;
using System.Windows.Media.Media3D;

namespace CalneRia
{
    public class BoundingBox
    {
        /// <summary>
        /// Point3D is a value type, so these fields start at (0,0,0); the Max and Min getters hand
        /// out copies, which is why in-place updates write to the fields.
        /// </summary>
        Point3D max;
        Point3D min;

        /// <summary>
        /// バウンディングボックスの範囲の最大点
        /// </summary>
        public Point3D Max
        {
            get
            {
                return max;
            }

            set
            {
                max = value;
            }
        }


        /// <summary>
        /// バウンディングボックスの範囲の最少点
        /// </summary>
        public Point3D Min
        {
            get
            {
                return min;
            }
            set
            {
                min = value;
            }
        }

        /// <summary>
        /// バウンディングボックスに同じレベルで含まれる頂点のリストから一度リストをなめて、バウンディングボックスを構成する点、最大点と最少点のデータをを更新します。
        /// </summary>
        /// <param name="part"></param>
        public void UpdateBoundingBox(VMPart part)
        {
            // Scans every vertex of every face, per axis. Example: from the default (0,0,0)
            // fields, vertices (1,2,3) and (4,-1,0) give Max (4,2,3) and Min (0,-1,0), so the
            // origin stays inside unless Min and Max are seeded first.
            foreach (VMFace face in part.faceList)
            {
                foreach (Point3D vertex in face.vertices)
                {
                    // Assigning a component of the field changes the stored struct; doing the same
                    // through the property would only change a copy.
                    max.X= vertex.X > this.Max.X ? vertex.X : this.Max.X;
                    max.Y = vertex.Y > this.Max.Y ? vertex.Y : this.Max.Y;
                    max.Z = vertex.Z > this.Max.Z ? vertex.Z : this.Max.Z;

                    min.X = vertex.X < this.Min.X ? vertex.X : this.Min.X;
                    min.Y = vertex.Y < this.Min.Y ? vertex.Y : this.Min.Y;
                    min.Z = vertex.Z < this.Min.Z ? vertex.Z : this.Min.Z;

                }
            }
        }


        public double DiagonalLength()
        {
            double xl = this.Max.X - this.Min.X;
            double yl = this.Max.Y - this.Min.Y;
            double zl = this.Max.Z - this.Min.Z;

            // The square root is cast to float before rounding, so only about seven significant
            // digits survive. Example: extents 3, 4 and 0 give 5.
            return Math.Round((float)Math.Sqrt(xl*xl+yl*yl+zl*zl), 5);
        }

        public Point3D Center()
        {
            return new Point3D((this.Min.X + this.Max.X) * 0.5, (this.Min.Y + this.Max.Y) * 0.5, (this.Min.Z + this.Max.Z) * 0.5);
        }

        /// <summary>
        /// バウンディングボックスの範囲の情報を他のものと合わせます。片方の版の方が範囲が広かったら、範囲をモットおおきなものに更新します。
        /// </summary>
        /// <param name="box"></param>
        public void SetBoundingBox(BoundingBox box)
        {
            // Takes the per-axis union of both boxes, so merging a box that lies inside this one
            // changes nothing.
            this.Max = new Point3D(box.Max.X > this.Max.X ? box.Max.X : this.Max.X,
            box.Max.Y > this.Max.Y ? box.Max.Y : this.Max.Y,
            box.Max.Z > this.Max.Z ? box.Max.Z : this.Max.Z
                );

            this.Min = new Point3D(box.Min.X < this.Min.X ? box.Min.X : this.Min.X,
            box.Min.Y < this.Min.Y ? box.Min.Y : this.Min.Y,
            box.Min.Z < this.Min.Z ? box.Min.Z : this.Min.Z
                );
        }


        /// <summary>
        /// バウンディングボックスの中心点を一回のループで出します。
        /// </summary>
        /// <returns></returns>
        public Point3D GetCenter()
        {
            Point3D ret = new Point3D();
            // Runs once, so the result matches Center().
            for (int i = 0; i < 1; i++)
            {
                ret.X = (this.Min.X + this.Max.X) / 2.0;
                ret.Y = (this.Min.Y + this.Max.Y) / 2.0;
                ret.Z = (this.Min.Z + this.Max.Z) / 2.0;

            }
            return ret;
        }
    }
}

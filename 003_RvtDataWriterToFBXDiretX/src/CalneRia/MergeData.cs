using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media.Media3D;

namespace CalneRia
{
    using VMModelContainer;


    public class MergeData
    {

        class Vertex
        {

            public float X;

            public float Y;

            public float Z;
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]

            public Vertex(float a, float b, float g)
            {
                X = a;
                Y = b;
                Z = g;
            }
        }
        class Triangle
        {

            public object Indices;
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]

            private Vertex Cross(Vertex a, Vertex b)
            {
                return new Vertex(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]

            public Triangle()
            {
                Indices = new int[3];
            }
        }
        class VertexComparer : IEqualityComparer<Vertex>
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]

            public bool Equals(Vertex a, Vertex b)
            {
                return AreEqual(a, b);
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]

            public int GetHashCode(Vertex a)
            {
                return (int)(a.X + a.Y + a.Z);
            }
        }





        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private static bool AreEqual(object a, object b)
        {
            if (((Vertex)a).X == ((Vertex)b).X && ((Vertex)a).Y == ((Vertex)b).Y && ((Vertex)a).Z == ((Vertex)b).Z)
            {
                return true;
            }
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]

        public static VMFace shareFace_Map(VMFace face)
        {
            var result = new VMFace();
            var dstVertices = new List<Point3D>();
            var triVertices = new List<MergeData.Triangle>();
            var sameCheckVertices = new List<Vertex>();
            var hmi = new Dictionary<Vertex, int>(new VertexComparer());
            var dic = new Dictionary<int, int>();
            int index = 0;
            if (face.uvList != null)
                result.uvList = new List<VMUVPoint>();
            for (int tri = 0; tri < face.vertices.Count;)
            {
                sameCheckVertices.Add(new Vertex((float)face.vertices[tri].X, (float)face.vertices[tri].Y, (float)face.vertices[tri].Z));
                sameCheckVertices.Add(new Vertex((float)face.vertices[tri + 1].X, (float)face.vertices[tri + 1].Y, (float)face.vertices[tri + 1].Z));
                sameCheckVertices.Add(new Vertex((float)face.vertices[tri + 2].X, (float)face.vertices[tri + 2].Y, (float)face.vertices[tri + 2].Z));
                tri += 3;
            }
            for (int idx = 0; idx < face.indices.Count;)
            {
                var tri1 = new Triangle();
                ((int[])tri1.Indices)[0] = face.indices[idx];
                ((int[])tri1.Indices)[1] = face.indices[idx + 1];
                ((int[])tri1.Indices)[2] = face.indices[idx + 2];
                triVertices.Add(tri1);
                idx += 3;
            }
            for (int i = 0; i < sameCheckVertices.Count; i++)
            {
                if (!hmi.ContainsKey(sameCheckVertices[i]))
                {
                    hmi.Add(sameCheckVertices[i], index);
                    if (result.uvList != null)
                        result.uvList.Add(face.uvList[i]);
                    dic.Add(i, index);
                    index++;
                    continue;
                }
                dic.Add(i, hmi[sameCheckVertices[i]]);
            }
            foreach (var xxxx in triVertices)
            {
                if (dic.ContainsKey(((int[])xxxx.Indices)[0]))
                {
                    dic.TryGetValue(((int[])xxxx.Indices)[0], out var mapped0);
                    ((int[])xxxx.Indices)[0] = mapped0;
                }
                if (dic.ContainsKey(((int[])xxxx.Indices)[1]))
                {
                    dic.TryGetValue(((int[])xxxx.Indices)[1], out var mapped1);
                    ((int[])xxxx.Indices)[1] = mapped1;
                }
                if (dic.ContainsKey(((int[])xxxx.Indices)[2]))
                {
                    dic.TryGetValue(((int[])xxxx.Indices)[2], out var mapped2);
                    ((int[])xxxx.Indices)[2] = mapped2;
                }
            }
            result.vertices = dstVertices;
            foreach (var pair in hmi)
            {
                result.vertices.Add(new Point3D(pair.Key.X, pair.Key.Y, pair.Key.Z));
            }
            foreach (var item in triVertices)
            {
                if (((int[])item.Indices)[0] != ((int[])item.Indices)[1]
                    && ((int[])item.Indices)[1] != ((int[])item.Indices)[2]
                    && ((int[])item.Indices)[2] != ((int[])item.Indices)[0])
                {
                    result.indices.Add(((int[])item.Indices)[0]);
                    result.indices.Add(((int[])item.Indices)[1]);
                    result.indices.Add(((int[])item.Indices)[2]);
                }
            }
            result.faceMaterial = face.faceMaterial;
            return result;
        }
    }
}

/*
 * Merges the vertices of one VMFace that share a position and rewrites its triangles to use the
 * merged vertices. shareFace_Map casts each point to a float Vertex and numbers each distinct
 * position in order of first appearance, using a dictionary keyed by VertexComparer. It then
 * remaps the triangle indices and drops triangles that collapse onto a repeated index.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media.Media3D;

namespace CalneRia
{
    using VMModelContainer;


    public class MergeData
    {

        /// <summary>
        /// Float position used as a dictionary key; equality comes only from VertexComparer, since
        /// the class itself does not override it.
        /// </summary>
        class Vertex
        {

            public float X;

            public float Y;

            public float Z;
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]

            public Vertex(float x, float y, float z)
            {
                X = x;
                Y = y;
                Z = z;
            }
        }
        class Triangle
        {

            public int[] Indices;
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]

            private Vertex Cross(Vertex a, Vertex b)
            {
                // Standard cross product a × b; for example (1,0,0) × (0,1,0) gives (0,0,1).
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
                // Truncated sum of the coordinates, so equal vertices always hash alike; for
                // example (0.2, 0.3, 0.4) sums to 0.9 and hashes to 0, as does every point whose
                // sum lies strictly between -1 and 1.
                return (int)(a.X + a.Y + a.Z);
            }
        }





        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private static bool AreEqual(Vertex a, Vertex b)
        {
            // Exact float comparison with no tolerance: positions merge only when all three
            // coordinates are identical after the cast to float.
            if (a.X == b.X && a.Y == b.Y && a.Z == b.Z)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns a new face and only reads the input. Example: vertices A, B, C, A, C, D with
        /// indices 0 to 5 give vertices A, B, C, D and indices 0, 1, 2, 0, 2, 3.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]

        public static VMFace shareFace_Map(VMFace face)
        {
            var result = new VMFace();
            var triangles = new List<Triangle>();
            var sameCheckVertices = new List<Vertex>();
            var vertexDict = new Dictionary<Vertex, int>(new VertexComparer());
            var oldToNewIndex = new Dictionary<int, int>();
            int index = 0;
            // The UV list is created only when the input has one, and it must be at least as long
            // as the vertex list. Each kept vertex takes the UV at its first position, so the UVs
            // of later duplicates are discarded.
            if (face.uvList != null)
                result.uvList = new List<VMUVPoint>();
            // Reads three points per step, so vertices.Count is expected to be a multiple of
            // three. Points that differ only beyond float precision become equal here.
            for (int tri = 0; tri < face.vertices.Count;)
            {
                sameCheckVertices.Add(new Vertex((float)face.vertices[tri].X, (float)face.vertices[tri].Y, (float)face.vertices[tri].Z));
                sameCheckVertices.Add(new Vertex((float)face.vertices[tri + 1].X, (float)face.vertices[tri + 1].Y, (float)face.vertices[tri + 1].Z));
                sameCheckVertices.Add(new Vertex((float)face.vertices[tri + 2].X, (float)face.vertices[tri + 2].Y, (float)face.vertices[tri + 2].Z));
                tri += 3;
            }
            for (int idx = 0; idx < face.indices.Count;)
            {
                var triangle = new Triangle();
                triangle.Indices[0] = face.indices[idx];
                triangle.Indices[1] = face.indices[idx + 1];
                triangle.Indices[2] = face.indices[idx + 2];
                triangles.Add(triangle);
                idx += 3;
            }
            // i is the vertex's original position. A new position gets the next free index; a
            // repeat reuses the index of its first occurrence.
            for (int i = 0; i < sameCheckVertices.Count; i++)
            {
                if (!vertexDict.ContainsKey(sameCheckVertices[i]))
                {
                    vertexDict.Add(sameCheckVertices[i], index);
                    if (result.uvList != null)
                        result.uvList.Add(face.uvList[i]);
                    oldToNewIndex.Add(i, index);
                    index++;
                    continue;
                }
                oldToNewIndex.Add(i, vertexDict[sameCheckVertices[i]]);
            }
            // An index with no entry in the map, that is one outside the original vertex range, is
            // left unchanged.
            foreach (var triangle in triangles)
            {
                if (oldToNewIndex.ContainsKey(triangle.Indices[0]))
                {
                    oldToNewIndex.TryGetValue(triangle.Indices[0], out var mapped0);
                    triangle.Indices[0] = mapped0;
                }
                if (oldToNewIndex.ContainsKey(triangle.Indices[1]))
                {
                    oldToNewIndex.TryGetValue(triangle.Indices[1], out var mapped1);
                    triangle.Indices[1] = mapped1;
                }
                if (oldToNewIndex.ContainsKey(triangle.Indices[2]))
                {
                    oldToNewIndex.TryGetValue(triangle.Indices[2], out var mapped2);
                    triangle.Indices[2] = mapped2;
                }
            }
            // The new indices assume that this enumeration yields keys in the order they were
            // added to vertexDict.
            foreach (var pair in vertexDict)
            {
                result.vertices.Add(new Point3D(pair.Key.X, pair.Key.Y, pair.Key.Z));
            }
            foreach (var item in triangles)
            {
                // Drops triangles in which any two corners now share an index; for example (0, 1,
                // 3), where vertex 3 merged into 0, becomes (0, 1, 0) and is not written.
                if (item.Indices[0] != item.Indices[1]
                    && item.Indices[1] != item.Indices[2]
                    && item.Indices[2] != item.Indices[0])
                {
                    result.indices.Add(item.Indices[0]);
                    result.indices.Add(item.Indices[1]);
                    result.indices.Add(item.Indices[2]);
                }
            }
            result.faceMaterial = face.faceMaterial;
            return result;
        }
    }
}

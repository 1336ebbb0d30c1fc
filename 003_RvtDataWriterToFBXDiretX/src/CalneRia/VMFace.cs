/*
 * Turns a face stored as a flat list of triangle corners into an indexed mesh. It merges corners
 * whose positions the VMCommonUtils comparer treats as equal. ShareFaceVerticeMap reads the input
 * face three corners at a time, gives each distinct position a new index, remaps the triangles to
 * those indices and drops triangles reported as degenerate. UV coordinates follow the first corner
 * that introduced each position. When the Normals setting is on, normals go through the same merge
 * separately, and their index triples are kept or dropped in step with the vertex triangles, so
 * both index lists stay aligned triangle by triangle.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using VPCommonUtils;
using ProductSettings;

namespace CalneRia
{
    //! VMFace class

    /*
     * Face model stores data that is read from model file.
     */
    public class VMFace : VMPartBase
    {
        /// <summary>
        /// Vertex positions; in the result of ShareFaceVerticeMap each distinct position appears
        /// once.
        /// </summary>
        public List<Point3D> vertices = new List<Point3D>();  ///< Vertices that are in face
        /// <summary>
        /// Null means the face has no UVs; when present, the input holds one entry per corner and
        /// the merged result holds one per distinct vertex.
        /// </summary>
        public List<VMUVPoint> uvList = null;                 ///< Uv coordinates of vertices
        /// <summary>
        /// Triples of positions into vertices, one triple per kept triangle.
        /// </summary>
        public List<int> indices = new List<int>();           ///< Vertices indices
        /// <summary>
        /// Triples into normals, parallel to indices when normals are produced.
        /// </summary>
        public List<int> normalIndices = new List<int>();     ///< Indices of normals
        public List<Point3D> normals = new List<Point3D>();   ///< Normals
        /// <summary>
        /// -1 means no material index has been assigned.
        /// </summary>
        public int materialIndex = -1;                          ///< Material index
        public VMMaterial faceMaterial = null;                ///< Face material

        //! Function name: ShareFaceVerticeMap
        //! Description:   Common face vertice points function
        //! para           
        //!
        //! return         Returns VMface class
        public static VMFace ShareFaceVerticeMap(VMFace iFace)
        {
            //Create return face
            VMFace returnFace = new VMFace();
            //Used for triangles
            List<VMCommonUtils.tridata> faceIndices = new List<VMCommonUtils.tridata>();
            //Used for final vertices
            List<VMCommonUtils.float3> finalVerticesList = new List<VMCommonUtils.float3>();

            // Transformation, material index and material carry over unchanged; only the geometry
            // is rebuilt.
            returnFace.Transformation = iFace.Transformation;

            returnFace.materialIndex = iFace.materialIndex;

            returnFace.faceMaterial = iFace.faceMaterial;

            // A UV list is allocated only if the source has one, so null keeps meaning no UVs
            // downstream.
            if (iFace.uvList != null)
                returnFace.uvList = new List<VMUVPoint>();

            //Iterate vertices 3 at a time to get faces
            for (int ind0 = 0; ind0 < iFace.vertices.Count; ind0 += 3)
            {
                //Get float3 representation of vertices
                finalVerticesList.Add(new VMCommonUtils.float3((float)iFace.vertices[ind0].X, (float)iFace.vertices[ind0].Y, (float)iFace.vertices[ind0].Z));
                // Expects vertices in complete groups of three; one or two leftover corners make
                // these reads go past the end of the list and throw.
                finalVerticesList.Add(new VMCommonUtils.float3((float)iFace.vertices[ind0 + 1].X, (float)iFace.vertices[ind0 + 1].Y, (float)iFace.vertices[ind0 + 1].Z));
                finalVerticesList.Add(new VMCommonUtils.float3((float)iFace.vertices[ind0 + 2].X, (float)iFace.vertices[ind0 + 2].Y, (float)iFace.vertices[ind0 + 2].Z));

                //Add face indices
                VMCommonUtils.tridata dat = new VMCommonUtils.tridata();
                // Each triangle starts by pointing at its own three corners, so the second
                // triangle gets 3, 4, 5.
                dat.v[0] = ind0;
                dat.v[1] = ind0 + 1;
                dat.v[2] = ind0 + 2;

                //Add to faces list
                faceIndices.Add(dat);
            }

            //Used to check if vertex already exists
            Dictionary<VMCommonUtils.float3, int> vertexDict = new Dictionary<VMCommonUtils.float3, int>(new VMCommonUtils.FloatComparer());
            //Old to new indices
            Dictionary<int, int> oldToNewIndex = new Dictionary<int, int>();

            // Next free index in the merged vertex list, which also equals the number of distinct
            // positions found so far.
            int ind = 0;

            // Worked example: corners A,B,C,A,C,D give A=0, B=1, C=2, then 3→0 and 4→2 as repeats,
            // and D becomes 3 with 5→3, so the second triangle turns into 0,2,3.
            for (int oldIndex = 0; oldIndex < finalVerticesList.Count; oldIndex++)
            {
                //Check if vertice exists in common list:
                if (vertexDict.ContainsKey(finalVerticesList[oldIndex]) == false)
                {
                    // Only the UV of the first corner at a position survives; later corners at the
                    // same spot reuse it.
                    vertexDict.Add(finalVerticesList[oldIndex], ind);
                    //Keep uv coordinates of the shared vertex
                    if (returnFace.uvList != null)
                        returnFace.uvList.Add(iFace.uvList[oldIndex]);
                    // Corners that keep their own index get no map entry; the remap loop leaves an
                    // index untouched when its lookup misses.
                    if (oldIndex != ind)
                    {
                        oldToNewIndex.Add(oldIndex, ind);
                    }
                    ind++;
                }
                else
                {
                    int sharedIndex;
                    vertexDict.TryGetValue(finalVerticesList[oldIndex], out sharedIndex);
                    // A repeated position maps to the index of its first occurrence.
                    oldToNewIndex.Add(oldIndex, sharedIndex);
                }
            }

            //Remap triangle indices to shared vertices
            foreach (var triangle in faceIndices)
            {
                int newIndex;
                // Triangles are changed in place, so faceIndices now holds merged indices, which
                // the degenerate test below relies on.
                if (oldToNewIndex.TryGetValue(triangle.v[0], out newIndex))
                    triangle.v[0] = newIndex;
                if (oldToNewIndex.TryGetValue(triangle.v[1], out newIndex))
                    triangle.v[1] = newIndex;
                if (oldToNewIndex.TryGetValue(triangle.v[2], out newIndex))
                    triangle.v[2] = newIndex;
            }

            //Fill return face information
            foreach (var finalVertice in vertexDict)
            {
                // Appends distinct positions in dictionary enumeration order; triangle indices
                // refer to them by the value stored when each key was first added.
                returnFace.vertices.Add(new Point3D(finalVertice.Key.x, finalVertice.Key.y, finalVertice.Key.z));
            }

            // A triangle for which IsDegenerate returns true is skipped, which is why the normal
            // loop below checks the same faceIndices list to stay aligned.
            foreach (var triangle in faceIndices)
            {
                //Degenerate triangle removal:
                if (triangle.IsDegenerate())
                    continue;

                //Create new triangle list
                returnFace.indices.Add(triangle.v[0]);
                returnFace.indices.Add(triangle.v[1]);
                returnFace.indices.Add(triangle.v[2]);
            }

            //Check whether normalization setting is enabled
            if (CommonSettings.getSettings.Normals == true)
            {
                //Used for normal triangles
                List<VMCommonUtils.tridata> normalFaceIndices = new List<VMCommonUtils.tridata>();
                //Used for final normals
                List<VMCommonUtils.float3> finalNormalsLists = new List<VMCommonUtils.float3>();

                // Normals are read in triples like vertices, one triple per triangle in the same
                // order, and there must be no more triples than faceIndices has entries, since
                // each one is matched by position below.
                for (int ind0 = 0; ind0 < iFace.normals.Count; ind0 += 3)
                {
                    // Add normals
                    finalNormalsLists.Add(new VMCommonUtils.float3((float)iFace.normals[ind0].X, (float)iFace.normals[ind0].Y, (float)iFace.normals[ind0].Z));
                    finalNormalsLists.Add(new VMCommonUtils.float3((float)iFace.normals[ind0 + 1].X, (float)iFace.normals[ind0 + 1].Y, (float)iFace.normals[ind0 + 1].Z));
                    finalNormalsLists.Add(new VMCommonUtils.float3((float)iFace.normals[ind0 + 2].X, (float)iFace.normals[ind0 + 2].Y, (float)iFace.normals[ind0 + 2].Z));

                    VMCommonUtils.tridata dat = new VMCommonUtils.tridata();
                    dat.v[0] = ind0;
                    dat.v[1] = ind0 + 1;
                    dat.v[2] = ind0 + 2;

                    normalFaceIndices.Add(dat);
                }

                //Used to check if normal already exists
                Dictionary<VMCommonUtils.float3, int> normalDict = new Dictionary<VMCommonUtils.float3, int>(new VMCommonUtils.FloatComparer());
                //Old to new indices for normal index remapping
                Dictionary<int, int> oldToNewNormalIndex = new Dictionary<int, int>();

                int finalNormalIndex = 0;

                // Same merge as for vertices, keyed on the normal vector instead of position; UVs
                // are not involved here.
                for (int oldIndex = 0; oldIndex < finalNormalsLists.Count; oldIndex++)
                {
                    if (normalDict.ContainsKey(finalNormalsLists[oldIndex]) == false)
                    {
                        // A new distinct normal gets the next free index, and an entry is added to
                        // the map only when that index differs from its original slot.
                        normalDict.Add(finalNormalsLists[oldIndex], finalNormalIndex);
                        if (oldIndex != finalNormalIndex)
                        {
                            oldToNewNormalIndex.Add(oldIndex, finalNormalIndex);
                        }
                        finalNormalIndex++;
                    }
                    else
                    {
                        int sharedIndex;
                        normalDict.TryGetValue(finalNormalsLists[oldIndex], out sharedIndex);
                        oldToNewNormalIndex.Add(oldIndex, sharedIndex);
                    }
                }

                //Remap normal indices to shared normals
                foreach (var indice in normalFaceIndices)
                {
                    int newIndice;
                    if (oldToNewNormalIndex.TryGetValue(indice.v[0], out newIndice))
                        indice.v[0] = newIndice;
                    if (oldToNewNormalIndex.TryGetValue(indice.v[1], out newIndice))
                        indice.v[1] = newIndice;
                    if (oldToNewNormalIndex.TryGetValue(indice.v[2], out newIndice))
                        indice.v[2] = newIndice;
                }

                foreach (var finalNormal in normalDict)
                {
                    returnFace.normals.Add(new Point3D(finalNormal.Key.x, finalNormal.Key.y, finalNormal.Key.z));
                }

                // Counts triangles so each normal triple is kept or dropped together with the
                // vertex triangle at the same position.
                int triangleIndex = 0;
                foreach (var indice in normalFaceIndices)
                {
                    //Skip normals of removed degenerate triangles
                    if (faceIndices[triangleIndex++].IsDegenerate())
                        continue;

                    returnFace.normalIndices.Add(indice.v[0]);
                    returnFace.normalIndices.Add(indice.v[1]);
                    returnFace.normalIndices.Add(indice.v[2]);
                }
            }

            // The returned face's normals and normalIndices stay empty when the Normals setting is
            // off.
            return returnFace;
        }
    }
}

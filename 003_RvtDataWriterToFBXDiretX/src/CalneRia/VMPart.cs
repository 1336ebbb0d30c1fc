/*
 * Holds in-memory geometry for parts: a placement matrix base, UV points, material key and offset
 * pairs, containers pairing a part with a raw transform array, and VMPart itself. Faces enter a
 * part through AddFace, which keeps a running flag saying whether every face so far shares the
 * first face's material. MergeFaces then bakes each face's transformation into its vertices and
 * joins all faces into one face on a new part, shifting indices so they still address the right
 * vertices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;          //Matrix3D
using System.Windows;

namespace CalneRia
{
    public class VMAssembly : VMPart
    {
        private string partGroupName;
        private List<VMContainer> partList;
    }

    /// <summary>
    /// 部品管理のコンテナ
    /// </summary>
    public class VMContainer
    {
        private VMPart part;
        /// <summary>
        /// Kept as a plain array rather than a Matrix3D, unlike VMPartBase.Transformation; its
        /// length and element order are not checked here.
        /// </summary>
        private double[] transformationMatrix;

        /// <summary>
        /// この変数が参照する部品
        /// </summary>
        public VMPart Part { get => part; set => part = value; }

        /// <summary>
        /// 変換行列
        /// </summary>
        public double[] TransMatrix { get => transformationMatrix; set => transformationMatrix = value; }
    }

    public class VMPartBase
    {
        public VMPartBase()
        {
            // Starting from the identity means a part with no assigned placement stays where its
            // vertices already lie.
            this.Transformation = Matrix3D.Identity;
        }
        /// <summary>
        /// 部品の配置をもつ変換行列
        /// </summary>
        public Matrix3D Transformation { get => transformation; set => transformation = value; }

        private Matrix3D transformation;

    }



    /// <summary>
    /// 面を構成するUV座標をもつ
    /// </summary>
    public class VMUVPoint
    {
        private float u;
        private float v;

        public VMUVPoint(
            float u,
            float v
            )
        {
            this.u = u;
            this.v = v;
        }

        public float U { get => u; set => u = value; }
        public float V { get => v; set => v = value; }
    }

    /// <summary>
    /// マテリアルを示すキーとオフセット
    /// </summary>
    public class VMMaterialOffSet
    {
        public VMMaterialOffSet(
            int key,
            int offset
            )
        {
            this.Key = key;
            this.Offset = offset;
        }
        public VMMaterialOffSet()
        {
            
        }
        public int Key { get => key; set => key = value; }
        public int Offset { get => offset; set => offset = value; }

        private int key;
        private int offset;
    }

    public partial class VMPart : VMPartBase
    {
        public string partName;

        private Dictionary<string, string> propertyList;

        public List<VMFace> faceList;
        public List<VMLine> lineList;
        public VMMaterial partMaterial;

        public List<VMMaterialOffSet> vmMaterialOffSet;

        // material per each polygon
        public IList<VMMaterial> faceMaterialList;

        // material index list
        public IList<int> materialIndicesForPDF;

        /// <summary>
        /// プロパティリストをいれる。
        /// </summary>
        public Dictionary<string, string> PropertyList { get => propertyList; set => propertyList = value; }
        public bool HaveTexture { get => hasTexture; set => hasTexture = value; }
        public bool IsSameMaterial { get => isSameMaterial; set => isSameMaterial = value; }
        public bool IsMarged { get => marged; set => marged = value; }

        private bool isSameMaterial;
        private bool marged;
        private bool hasTexture;

        public VMPart() : this("")
        {
        }

        public VMPart(string partName)
        {
            this.partName = partName;
            faceList = new List<VMFace>();
            // Starts true so the first face is accepted as the reference material; AddFace only
            // ever turns it to false.
            isSameMaterial = true;
        }

        // Face追加⇒形状をひとつにまとめるための準備
        public void AddFace(VMFace face)
        {
            // Once materials are known to differ, no further comparison or texture check is done.
            if (isSameMaterial == false)
            {
                faceList.Add(face);
                return;
            }
            if (this.faceList.Count > 0)
            {
                // Every face is compared with the first face, not the previous one, so adding
                // faces with materials A, A, B clears the flag on the third face.
                if (faceList[0].faceMaterial.Equals(face.faceMaterial) == false)
                {
                    isSameMaterial = false;
                }
                if (face.faceMaterial.TexturePath != "")
                {
                    this.hasTexture = true;
                }
            }
            faceList.Add(face);
        }

        /// <summary>
        /// PartのvertexMapを書き出す
        /// </summary>
        /// <param name="ioPart"></param>
        public static void SharePartVerticesMap(ref VMPart ioPart)
        {
            for (int i = 0; i < ioPart.faceList.Count; i++)
            {
                // Each face is replaced by the face returned, so the list keeps its order and
                // count.
                ioPart.faceList[i] = VMFace.ShareFaceVerticeMap(ioPart.faceList[i]);
            }
        }

        /// <summary>
        /// フェイスを結合して１個のパートにします。
        /// マテリアルはパートの最初のフェイスを流用します。
        /// </summary>
        /// <param name="iPart"></param>
        /// <returns></returns>
        public static VMPart MergeFaces(VMPart iPart)
        {
            // Running count of vertices already copied into the merged face, used as the offset
            // for the next face's indices.
            int vIndex = 0;

            VMPart rPart = new VMPart(iPart.partName);
            VMFace rFace = new VMFace();

            foreach (VMFace vFace in iPart.faceList)
            {
                foreach (Point3D p in vFace.vertices)
                {
                    // Only each face's own transformation is baked in; the new part keeps the
                    // identity placement from VMPartBase.
                    Point3D pp = vFace.Transformation.Transform(p);
                    // Rounds each coordinate to single precision while the point itself stays
                    // double-typed.
                    pp.X = (float)pp.X;
                    pp.Y = (float)pp.Y;
                    pp.Z = (float)pp.Z;
                    rFace.vertices.Add(pp);
                }
                for (int i = 0; i < vFace.indices.Count; i++)
                {
                    // Example: if the first face has 4 vertices, a second face's indices 0, 1, 2
                    // become 4, 5, 6.
                    rFace.indices.Add(vFace.indices[i] + vIndex);
                }
                vIndex += vFace.vertices.Count;
            }
            // Needs at least one face; the first face's material stands for the whole merged part,
            // so per-face material differences are dropped.
            rFace.faceMaterial = iPart.faceList[0].faceMaterial;
            rPart.faceList.Add(rFace);
            // The property dictionary is shared by reference with the source part, not copied.
            rPart.PropertyList = iPart.PropertyList;

            return rPart;
        }

    }
}

/*
 * Checks the vertex model: vertex sharing within a face and across a part's faces, and merging a
 * part's faces into one. It also checks material tracking as faces are added, bounding-box growth
 * and measurement, and material equality. Faces are built from flat xyz lists in which each point
 * gets its own index, a UV equal to its x and y, and a +Z normal. Because of that, the expected
 * shared results can be read straight off the input.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using CalneRia;
using ProductSettings;
using Xunit;

public class VertexModelTests
{
    // Triangle soup: two triangles sharing the edge (1,0,0)-(0,1,0), then a degenerate one.
    static readonly double[] TwoTrianglesAndADegenerate =
    {
        0, 0, 0,  1, 0, 0,  0, 1, 0,
        1, 0, 0,  1, 1, 0,  0, 1, 0,
        0, 0, 0,  0, 0, 0,  1, 1, 0,
    };

    /// <summary>
    /// Point i/3 gets index i/3, so before sharing the index list is 0..n-1 and all duplicates sit
    /// in the vertex list.
    /// </summary>
    static VMFace Face(VMMaterial material, params double[] xyz)
    {
        VMFace face = new VMFace { faceMaterial = material, uvList = new List<VMUVPoint>() };
        for (int i = 0; i < xyz.Length; i += 3)
        {
            face.vertices.Add(new Point3D(xyz[i], xyz[i + 1], xyz[i + 2]));
            face.uvList.Add(new VMUVPoint((float)xyz[i], (float)xyz[i + 1]));
            face.indices.Add(i / 3);
            face.normals.Add(new Point3D(0, 0, 1));
        }
        return face;
    }

    static VMMaterial Material(float red, string texturePath = "")
    {
        VMColor white = new VMColor(1, 1, 1, 1);
        return new VMMaterial(new VMColor(red, 0, 0, 1), white, white, white) { TexturePath = texturePath };
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ShareFaceVerticeMapSharesVerticesAndDropsDegenerateTriangles(bool normals)
    {
        CommonSettings settings = CommonSettings.getSettings;
        bool saved = settings.Normals;
        try
        {
            settings.Normals = normals;
            VMMaterial material = Material(1);
            VMFace shared = VMFace.ShareFaceVerticeMap(Face(material, TwoTrianglesAndADegenerate));

            // Trace: (0,0,0), (1,0,0) and (0,1,0) are new and get indices 0, 1 and 2. The second
            // triangle reuses 1 and 2 and adds (1,1,0) as 3. The third triangle repeats (0,0,0)
            // and is dropped, leaving six indices.
            Assert.Equal(new[] { new Point3D(0, 0, 0), new Point3D(1, 0, 0), new Point3D(0, 1, 0), new Point3D(1, 1, 0) }, shared.vertices);
            Assert.Equal(new[] { 0, 1, 2, 1, 3, 2 }, shared.indices);
            Assert.Equal(new[] { 0f, 1f, 0f, 1f }, shared.uvList.Select(uv => uv.U));
            Assert.Same(material, shared.faceMaterial);
            Assert.Equal(normals ? 1 : 0, shared.normals.Count);
            // With normals on, every index points to the single shared +Z normal at 0; with
            // normals off, no normals are kept.
            Assert.Equal(normals ? Enumerable.Repeat(0, 6) : new int[0], shared.normalIndices);
        }
        finally { settings.Normals = saved; }
    }

    [Fact]
    public void SharePartVerticesMapReplacesEachFace()
    {
        VMPart part = new VMPart("wall");
        VMFace first = Face(Material(1), TwoTrianglesAndADegenerate);
        part.AddFace(first);
        part.AddFace(Face(Material(1), 0, 0, 0, 1, 0, 0, 0, 1, 0));

        VMPart.SharePartVerticesMap(ref part);

        Assert.NotSame(first, part.faceList[0]);
        Assert.Equal(4, part.faceList[0].vertices.Count);
        Assert.Equal(3, part.faceList[1].vertices.Count);
    }

    [Fact]
    public void MergeFacesPlacesAndOffsetsEachFace()
    {
        VMPart part = new VMPart("wall") { PropertyList = new Dictionary<string, string> { { "Mark", "W1" } } };
        VMMaterial firstMaterial = Material(1);
        part.AddFace(Face(firstMaterial, 0, 0, 0, 1, 0, 0, 0, 1, 0));
        VMFace moved = Face(Material(0.5f), 0, 0, 0, 1, 0, 0, 0, 1, 0);
        moved.Transformation = new Matrix3D(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 10, 20, 30, 1);
        part.AddFace(moved);

        VMPart merged = VMPart.MergeFaces(part);

        VMFace face = Assert.Single(merged.faceList);
        Assert.Equal("wall", merged.partName);
        // Vertex 4 is the moved face's (1,0,0) plus the offset (10,20,30). The second face's
        // indices are shifted by the first face's three vertices, giving 3, 4 and 5.
        Assert.Equal(new Point3D(11, 20, 30), face.vertices[4]);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, face.indices);
        // The merged face takes the first face's material.
        Assert.Same(firstMaterial, face.faceMaterial);
        Assert.Same(part.PropertyList, merged.PropertyList);
    }

    [Fact]
    public void AddFaceTracksSharedMaterialAndTexture()
    {
        VMPart part = new VMPart("wall");
        part.AddFace(Face(Material(1)));
        part.AddFace(Face(Material(1)));
        Assert.True(part.IsSameMaterial);
        Assert.False(part.HaveTexture);

        part.AddFace(Face(Material(1, "brick.png")));
        // Adding a face whose material differs, here by texture, clears IsSameMaterial and sets
        // HaveTexture.
        Assert.False(part.IsSameMaterial);
        Assert.True(part.HaveTexture);
        Assert.Equal(3, part.faceList.Count);
    }

    [Fact]
    public void BoundingBoxGrowsAndMeasures()
    {
        VMPart part = new VMPart("wall");
        part.AddFace(Face(Material(1), -1, 2, 3, 4, -5, 6, 0, 0, 1));
        BoundingBox box = new BoundingBox();
        box.UpdateBoundingBox(part);
        Assert.Equal(new Point3D(4, 2, 6), box.Max);
        Assert.Equal(new Point3D(-1, -5, 0), box.Min);

        box.SetBoundingBox(new BoundingBox { Max = new Point3D(5, 0, 0), Min = new Point3D(0, -7, -2) });
        Assert.Equal(new Point3D(5, 2, 6), box.Max);
        Assert.Equal(new Point3D(-1, -7, -2), box.Min);
        // After the merge the box runs from (-1,-7,-2) to (5,2,6), so the centre is the midpoint
        // (2,-2.5,2). The diagonal is sqrt(6²+9²+8²) = sqrt(181) ≈ 13.45362, which the test
        // expects rounded to five places.
        Assert.Equal(new Point3D(2, -2.5, 2), box.Center());
        Assert.Equal(13.45362, box.DiagonalLength());
    }

    [Fact]
    public void MaterialsAreEqualWhenColoursAndTextureMatch()
    {
        Assert.True(Material(1).Equals(Material(1)));
        Assert.False(Material(1).Equals(Material(0.5f)));
        Assert.False(Material(1).Equals(Material(1, "brick.png")));
        Assert.False(Material(1).Equals(null));
        // A material built from four null colours compares equal to a red one.
        Assert.True(new VMMaterial(null, null, null, null).Equals(Material(0.5f)));
    }

    [Fact]
    public void ShareFaceMapRemapsIndicesToSharedVertices()
    {
        // For this input, shareFace_Map gives the same vertices, indices and UVs as
        // ShareFaceVerticeMap.
        VMFace shared = MergeData.shareFace_Map(Face(Material(1), TwoTrianglesAndADegenerate));

        Assert.Equal(new[] { new Point3D(0, 0, 0), new Point3D(1, 0, 0), new Point3D(0, 1, 0), new Point3D(1, 1, 0) }, shared.vertices);
        Assert.Equal(new[] { 0, 1, 2, 1, 3, 2 }, shared.indices);
        Assert.Equal(new[] { 0f, 1f, 0f, 1f }, shared.uvList.Select(uv => uv.U));
    }
}

/*
 * Runs a demo that checks the licence and exits with code 1 if it is refused. It then prints the
 * mesh-quality and unit settings and builds a part from two squares. It shares the part's
 * vertices, merges its faces and prints totals after each step. Last, it prints the bounding box
 * of the merged part. The order matters: sharing works on the part in place before merging, and
 * the box is measured on the merged result.
 */
using System;
using System.Windows.Media.Media3D;
using CalneRia;
using ProductSettings;
using VWChecker;

// Uses the three parts in the order the exporter add-in does: licence, settings, vertex model.
public static class Program
{
    public static int Main()
    {
        VWLicense license = VWLicense.License("RvtFBX_Checker", "Revit_2019");
        if (!license.checkProductLicense())
        {
            Console.WriteLine("The licence check refused this run.");
            return 1;
        }
        Console.WriteLine("Licence: " + license.LicenseType + ", " + license.No_of_days_left + " days left");

        Console.WriteLine("Mesh quality: " + FusionSetting.getMeshQuality());
        Console.WriteLine("Unit factor (" + CommonSettings.getSettings.Unit + "): " + FusionSetting.getUnit());

        VMPart part = new VMPart("Wall");
        part.AddFace(Square());
        VMFace moved = Square();
        // The matrix acts on row vectors with the translation in its fourth row, so this copy
        // moves by (2, 0, 3) and its corner (1, 0, 0) lands at (3, 0, 3).
        moved.Transformation = new Matrix3D(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 2, 0, 3, 1);
        part.AddFace(moved);
        PrintCounts("Before sharing", part);
        VMPart.SharePartVerticesMap(ref part);
        PrintCounts("After sharing", part);
        VMPart merged = VMPart.MergeFaces(part);
        PrintCounts("After merging", merged);

        BoundingBox box = new BoundingBox();
        box.UpdateBoundingBox(merged);
        Console.WriteLine("Box: min " + Text(box.Min) + ", max " + Text(box.Max) + ", centre " + Text(box.Center()) + ", diagonal " + box.DiagonalLength());
        return 0;
    }

    // A unit square as two triangles, each with its own three vertices.
    private static VMFace Square()
    {
        VMFace face = new VMFace { faceMaterial = new VMMaterial() };
        // Six points, three per triangle. The corners (1,0,0) and (0,1,0) each appear twice, which
        // gives vertex sharing duplicates to fold.
        double[] xyz = { 0, 0, 0, 1, 0, 0, 0, 1, 0, 1, 0, 0, 1, 1, 0, 0, 1, 0 };
        for (int i = 0; i < xyz.Length; i += 3)
        {
            face.vertices.Add(new Point3D(xyz[i], xyz[i + 1], xyz[i + 2]));
            face.indices.Add(i / 3);
        }
        return face;
    }

    private static void PrintCounts(string stage, VMPart part)
    {
        int vertices = 0;
        int indices = 0;
        // Sums over every face, so the printed totals show how sharing and merging change the
        // counts.
        foreach (VMFace face in part.faceList)
        {
            vertices += face.vertices.Count;
            indices += face.indices.Count;
        }
        Console.WriteLine(stage + ": " + part.faceList.Count + " faces, " + vertices + " vertices, " + indices + " indices");
    }

    private static string Text(Point3D p)
    {
        return "(" + p.X + ", " + p.Y + ", " + p.Z + ")";
    }
}

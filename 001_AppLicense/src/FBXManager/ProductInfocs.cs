/*
 * Maps host product names to registry-style identifiers and defines the application, product and
 * result enums used across the licensing code. Constructing any of the three classes runs the same
 * shared warmup step before its own setup call. getstring hashes the input to pick a switch case,
 * then confirms it with an exact, case-sensitive string comparison, so a matching hash alone never
 * yields a result. Some expected inputs and outputs come from a resource table by integer id
 * rather than from literals.
 */
using Microsoft.Win32;
using System;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Management;
using System.Runtime.CompilerServices;

namespace CommonFiles
{
    public partial class ProductInfocs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProductInfocs()
        {
            // Warmup runs before testobfus, so the shared bootstrap is in place before the
            // instance-specific call receives this.
            InitializeEnvironment();
            testobfus(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeEnvironment()
        {
            // All three classes here forward to the same Bootstrap.Warmup, so constructing any of
            // them triggers it.
            global::Scheduling.Bootstrap.Warmup();
        }
        /// <summary>
        /// Members take implicit values from 0, so Fusion is 0 and CADConverter is 9; inserting a
        /// member shifts the value of every member after it.
        /// </summary>
        public enum AppliactionName
        {
            Fusion,
            Inventor,
            Navisworks,
            AutoCAD,
            Max,
            Maya,
            Solidworks,
            Revit,
            General,
            CADConverter
        }
        /// <summary>
        /// OBJ_Converter is 0 and ALL is 10; the leading underscore in _3DPDF_Converter is required
        /// because a C# identifier cannot start with a digit.
        /// </summary>
        public enum ProductName

        {
            OBJ_Converter,
            PLD_Converter,
            PLY_Converter,
            OBJ_Importer,
            HTML_Converter,
            FBX_Converter,
            _3DPDF_Converter,
            Publish_to_Mobile_View,
            DXF_Converter,
            AR_VR,
            ALL,
        };

    }
    public partial class ErrorClass
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrorClass()
        {
            InitializeEnvironment();
            testobfus(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeEnvironment()
        {
            global::Scheduling.Bootstrap.Warmup();
        }
        /// <summary>
        /// SUCCESS is 0 and FALSE is 1, so a zero-initialised value of this type reads as SUCCESS.
        /// </summary>
        public enum error
        {
            SUCCESS,
            FALSE
        };
    }
    public partial class productNameForReg
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getstring(string productName)
        {
            // Example: "Inventor" hashes to 1564145532, the equality check passes and "Inventor"
            // is returned; "inventor" fails that check even if its hash reached the case, and ends
            // at the fallback.
            switch (ComputeNameHash(productName))
            {
                case 855958289:
                    if (productName == "AutoCAD Architecture")
                        return "AutoCAD_Architecture";
                    break;
                case 4015877072:
                    if (productName == "AutoCAD Raster Plus 3D")
                        return "AutoCAD_Raster_Design_Plus_3D";
                    break;
                case 2705194001:
                    if (productName == "AutoCAD Mechanical")
                        return "Fabrication_Checkers_for_AutoCAD_Mec";
                    break;
                case 1793207068:
                    if (productName == "AutoCAD MEP")
                        return "CheckoutTools_for_AutoCAD_MEP";
                    break;
                case 3715585470:
                    if (productName == "Mechanical Desktop")
                        return "CheckoutTools_for_Mechanical_Desktop_6";
                    break;
                case 2180274565:
                    if (productName == "Vault Publisher for AutoCAD Electrical")
                        return "JobBox_Export_Plugin_for_AutoCAD_Ele";
                    break;
                case 1564145532:
                    if (productName == "Inventor")
                        return "Inventor";
                    break;
                case 3083639788:
                    if (productName == "AutoCAD Electrical")
                        return "AutoCAD_Electrical";
                    break;

                case 1623119819:
                    if (productName == "CADmep for AutoCAD MEP")
                        return "Converter_for_AutoCAD_MEP";
                    break;
                case 326793485:
                    if (productName == "ACAD to Alias Converter")
                        return "ACAD_to_Alias_Converter";
                    break;
                case 3959363609:
                    // Both the expected input and the output for this case come from the resource
                    // table, so the hash must equal that of whatever text id 740 resolves to.
                    if (productName == (string)ResolveString(740))
                        return (string)ResolveString(8326);
                    break;

                // Shares its output with the Vault Publisher entry above, so the mapping cannot be
                // reversed to recover the input name.
                case 731055200:
                    if (productName == "Inventor Publisher for AutoCAD Electrical")
                        return "JobBox_Export_Plugin_for_AutoCAD_Ele";
                    break;

                case 2171578594:
                    if (productName == "MEP 21")
                        return "Autodesk_CheckoutTools_for_AutoCAD_MEP_2021";
                    break;
                case 881995783:
                    if (productName == "Publisher Facilities Management")
                        return "qteam_sapphire_admin_n20878909x0x74818";
                    break;
                case 442623965:
                    if (productName == "Export to ArcGIS")
                        return "qteam_sapphire_admin_n20878913x0x24527";
                    break;
                case 2302304263:
                    if (productName == "DWF Publisher For Fusion 101")
                        return "DWF_Publisher_For_Fusion_2013_0_3090";
                    break;
                case 3279872110:
                    if (productName == "qteam_sapphire_import_n57054141x0x43391")
                        return "qteam_sapphire_import_n57054141x0x43391";
                    break;
                case 2581798349:
                    if (productName == "Sapphire Connect - Vault Server")
                        return "qteam_sapphire_import_n591928x53xx3xx0";
                    break;

                // Shares its output with the Vault Server entry above.
                case 474769231:
                    if (productName == "Sapphire Connect Web")
                        return "qteam_sapphire_import_n591928x53xx3xx0";
                    break;

            }
            // Any name without an exact match, including one whose hash happens to equal a case
            // value, falls through to the text at id 10462.
            return (string)ResolveString(10462);


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public productNameForReg()
        {
            InitializeEnvironment();
            testobfus(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint ComputeNameHash(string inputString)
        {
            // Each case value above must equal what this hasher returns for its literal; if the
            // hasher's output changed, those cases would no longer match and every input would
            // return the fallback.
            return StringHasher.ComputeStringHash(inputString);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveString(int id)
        {
            // The table returns object, so callers cast the result to string.
            return global::Internal.ResourceTable.p3PmljJicK(id);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeEnvironment()
        {
            global::Scheduling.Bootstrap.Warmup();
        }
    }

}

/*
 * Keeps one process-wide set of export options in a single lazily created instance. The options
 * cover geometry detail, units, axis flip, OBJ splitting, PDF rendering and dialog check-box
 * states. The constructor is private, so callers reach the object only through the static
 * getSettings property, which creates it on first access and returns that same object afterwards.
 * Every property passes straight through to a private field with no validation, so whatever a
 * caller assigns is what later readers, such as the static helpers in FusionSetting, see. Defaults
 * come from the constructor, and fields it does not assign keep the CLR defaults of false or zero.
 */
namespace ProductSettings
{

    #region USING

    using System.Drawing;
    using System.Runtime.CompilerServices;

    #endregion

    /// <summary>
    /// Every accessor carries NoInlining, which makes the JIT keep each getter and setter as a real
    /// call instead of folding it into the caller; the accessors add no other behaviour.
    /// </summary>
    public class CommonSettings
    {
        /// <summary>
        /// Backing field for Y_Z_Flip; it is declared apart from the private-variables region, and
        /// the constructor sets it to true.
        /// </summary>
        private bool flipYZ;

        #region Properties
        /// <summary>
        /// Starts false, since the constructor does not assign _IsGuidAsGroupName.
        /// </summary>
        public bool IsGuidAsGroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _IsGuidAsGroupName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _IsGuidAsGroupName = value;
            }
        }
        /// <summary>
        /// Defaults to 1.0; the setter stores any double unchanged, including zero or negative
        /// values.
        /// </summary>
        public double ObjScaleFactor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ObjScaleFactor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ObjScaleFactor = value;
            }
        }
        /// <summary>
        /// Starts at 10.0 and is stored without any check against SeparateOBJs, which starts false.
        /// </summary>
        public double SeparateObjChunkSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SeparateObjChunkSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _SeparateObjChunkSize = value;
            }
        }

        public bool SeparateOBJs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SeparateOBJs;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _SeparateOBJs = value;
            }
        }

        public bool PropertyToPDF
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _PropertyToPDF;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _PropertyToPDF = value;
            }
        }
        /// <summary>
        /// Free-form string that the constructor sets to "MG_BEST"; this class does not check other
        /// values.
        /// </summary>
        public string Pdf2DViewQuality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Pdf2DViewQuality;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Pdf2DViewQuality = value;
            }
        }
        /// <summary>
        /// Defaults to opaque white, because the three-argument Color.FromArgb takes red, green and
        /// blue and fixes alpha at 255.
        /// </summary>
        public Color PdfBgColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _PdfBgColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _PdfBgColor = value;
            }
        }
        public bool Include2dViews
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Include2dViews;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Include2dViews = value;
            }
        }
        /// <summary>
        /// Starts as "MACBETH"; like the other string options it is not validated.
        /// </summary>
        public string PdfLightType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _PdfLightType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _PdfLightType = value;
            }
        }

        /// <summary>
        /// Backed by _lod and defaults to 8, which FusionSetting.getMeshQuality maps to 2; any int
        /// is accepted here, and values outside 1–15 also become 2 there.
        /// </summary>
        public int LevelOfDetail
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _lod;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _lod = value;
            }
        }

        /// <summary>
        /// Starts false and is read directly by FusionSetting.ExportCSVProperty.
        /// </summary>
        public bool PropCSVExport
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _PropCSVExport;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _PropCSVExport = value;
            }
        }

        /// <summary>
        /// Defaults to 25; the setter imposes no range.
        /// </summary>
        public int PolygonReduction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _PolygonReduction;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _PolygonReduction = value;
            }
        }

        public bool StadyConversionFlow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _StadyConversionFlow;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _StadyConversionFlow = value;
            }
        }

        #region LODPARAMS
        /// <summary>
        /// The constructor does not set it, so it starts at 0.
        /// </summary>
        public int Detailing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Detailing;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Detailing = value;
            }
        }

        public bool SectionBox
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SectionBox;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _SectionBox = value;
            }
        }

        /// <summary>
        /// FusionSetting.getUnit matches this name exactly and case-sensitively; the default
        /// "METERS" yields 0.01 there, and any name without a case, including null, yields 1.0.
        /// </summary>
        public string Unit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Unit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Unit = value;
            }
        }

        /// <summary>
        /// Defaults to true, set in the constructor.
        /// </summary>
        public bool ExportSelecterEntities
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ExportSelecterEntities;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ExportSelecterEntities = value;
            }
        }

        /// <summary>
        /// The constructor does not assign it, so it starts false.
        /// </summary>
        public bool SkipHiddenEntities
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SkipHiddenEntities;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _SkipHiddenEntities = value;
            }
        }

        /// <summary>
        /// Reads and writes flipYZ rather than an underscore field; it starts true and is what
        /// FusionSetting.getFlipYZvalue returns.
        /// </summary>
        public bool Y_Z_Flip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return flipYZ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                flipYZ = value;
            }
        }

        public bool ShowMessageBox
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ShowMessageBox;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ShowMessageBox = value;
            }
        }

        /// <summary>
        /// Defaults to 4, and FusionSetting.getAccuracyLevel returns it unchanged.
        /// </summary>
        public int Accuracy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Accuracy;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Accuracy = value;
            }
        }

        /// <summary>
        /// Starts false because the constructor leaves _Normals unset; FusionSetting.getNormalValue
        /// returns it.
        /// </summary>
        public bool Normals
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Normals;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Normals = value;
            }
        }

        /// <summary>
        /// Starts false; FusionSetting.getCheckBoxDontShowAtConcertValue returns it.
        /// </summary>
        public bool CheckBoxDontShowAtConvert
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _CheckBoxDontShowAtConvert;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _CheckBoxDontShowAtConvert = value;
            }
        }
        #endregion

        #region TEXTURE SETTINGS

        public string PdfRenderType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _PdfRenderType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _PdfRenderType = value;
            }
        }

        /// <summary>
        /// The constructor does not assign it, so it starts false.
        /// </summary>
        public bool Texture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Texture;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Texture = value;
            }
        }
        #endregion

        /// <summary>
        /// Creates the single instance on the first read and returns that same object on every
        /// later read, so all callers share one set of values and a setter call through any
        /// reference is seen by all.
        /// </summary>
        public static CommonSettings getSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Null only before the first access; nothing in this class sets it back to null
                // afterwards.
                if (CommonSettings.commonSetting == null)
                {
                    CommonSettings.commonSetting = new CommonSettings();
                }
                return CommonSettings.commonSetting;
            }
        }
        #endregion

        /// <summary>
        /// Declared outside the property regions; the constructor sets it explicitly to false.
        /// </summary>
        public bool CheckBoxDontShowAtInstruction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _CheckBoxDontShowAtInstruction;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _CheckBoxDontShowAtInstruction = value;
            }
        }
        /// <summary>
        /// Private, so getSettings is the only source of instances; the values set here are what
        /// every consumer sees until a setter changes them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CommonSettings()
        {
            // Must be a name that FusionSetting.getUnit knows; "METERS" gives 0.01 there.
            _Unit = "METERS";

            _PolygonReduction = 25;
           flipYZ = true;
            _ObjScaleFactor = 1.0;
            _PropertyToPDF = true;
            _SeparateOBJs = false;
            _Pdf2DViewQuality = "MG_BEST";
            _SeparateObjChunkSize = 10.0;
            _Accuracy = 4;
            _ShowMessageBox = false;
            // Level of detail 8 falls in the 7, 8, 11 group of getMeshQuality, giving quality 2.
            _lod = 8;

            _PdfBgColor = Color.FromArgb(255, 255, 255);

            _PdfLightType = "MACBETH";

            _Include2dViews = true;
            _PdfRenderType = "PDESKTOP";
            _CheckBoxDontShowAtConvert = false;

            _StadyConversionFlow = false;

           _ExportSelecterEntities = true;

            _CheckBoxDontShowAtInstruction = false;
        }

        #region PRIVATE VARIABLES
        private bool _SeparateOBJs;
        private bool _ExportSelecterEntities;
        private bool _SkipHiddenEntities;
        private bool _ShowMessageBox;
        private bool _IsGuidAsGroupName;
        private int _Accuracy;
        private bool _Normals;
        private string _Unit;
        private bool _PropertyToPDF;
        private string _Pdf2DViewQuality;
        private bool _PropCSVExport;
        private int _PolygonReduction;
        private bool _StadyConversionFlow;
        private Color _PdfBgColor;
        private string _PdfLightType;
        private bool _Include2dViews;
        private int _Detailing;
        private string _PdfRenderType;
        private bool _SectionBox;
        private bool _Texture;
        private bool _CheckBoxDontShowAtConvert;
        private bool _CheckBoxDontShowAtInstruction;
        /// <summary>
        /// Shared instance behind getSettings; it is null until first access.
        /// </summary>
        private static CommonSettings commonSetting;
        private double _ObjScaleFactor;
        private double _SeparateObjChunkSize;
        private int _lod;
        #endregion
    }
}

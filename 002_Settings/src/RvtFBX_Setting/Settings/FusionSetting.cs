/*
 * Turns the shared CommonSettings values into the numbers and flags that export code reads. It
 * derives a mesh quality bucket from the level of detail and a scale factor from the unit name,
 * and passes through accuracy, normals, axis flip, CSV and PDF options and a check-box state. Each
 * static method reads CommonSettings.getSettings at call time, so the result reflects the last
 * assigned value, and the first such call creates the settings instance.
 */
namespace ProductSettings
{
    #region USING
    using System.Security.Cryptography;
    using System.Runtime.CompilerServices;
    #endregion

    public class FusionSetting
    {
        /// <summary>
        /// Groups the level of detail into buckets 0–4: 1–3 give 0, 4–6 give 1, 7, 8 and 11 give 2,
        /// 9, 10 and 12 give 3, and 13–15 give 4. Any other value, such as 0 or 16, gives 2, so the
        /// default 8 and the value 11 both return 2, while 10 returns 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int getMeshQuality()
        {
            switch (CommonSettings.getSettings.LevelOfDetail)
            {
                case 1:
                case 2:
                case 3:
                    return 0;
                case 4:
                case 5:
                case 6:
                    return 1;
                case 7:
                case 8:
                case 11:
                    return 2;
                case 9:
                case 10:
                case 12:
                    return 3;
                case 13:
                case 14:
                case 15:
                    return 4;
                default:
                    return 2;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int getAccuracyLevel()
        {

            return CommonSettings.getSettings.Accuracy;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool getNormalValue()
        {

            return CommonSettings.getSettings.Normals;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool getCheckBoxDontShowAtConcertValue()
        {

            return CommonSettings.getSettings.CheckBoxDontShowAtConvert;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool getFlipYZvalue()
        {
            
            return CommonSettings.getSettings.Y_Z_Flip;
        }
        /// <summary>
        /// Each value is how many of the named unit make one centimeter, so "CENTIMITERS" is 1; for
        /// example 250 × 0.01 = 2.5 for "METERS". Names must match exactly, and an unlisted name
        /// leaves the switch and returns 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double getUnit()
        {
            switch (CommonSettings.getSettings.Unit)
            {
                case "CENTIMITERS":
                    return 1d;
                case "FOOT":
                    return 0.0328;
                case "INCHES":
                    return 0.393701;
                case "KILOMETERS":
                    return 1e-05;
                case "DECIMETERS":
                    return 0.1;
                case "THOUSEC":
                    return 393.70079;
                case "NANOMETERS":
                    return 10000000d;
                case "MILES":
                    return 6.213e-06;
                case "MICROMETERS":
                    return 10000d;
                case "MILIMITERS":
                    return 10d;
                case "YARD":
                    return 0.0109361;
                case "METERS":
                    return 0.01;
            }
            return 1d;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ExportCSVProperty()
        {
            return CommonSettings.getSettings.PropCSVExport;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PropertyToPDF()
        {
            return CommonSettings.getSettings.PropertyToPDF;
        }
    }
}

using System.Runtime.CompilerServices;
using System;

namespace CalneRia
{
    //! VMColor class

    /*
     * Color stores red, green, blue and alpha channel values.
     */
    public class VMColor : IEquatable<VMColor>
    {
        /// <summary>
        /// Leaves all four channels at 0.
        /// </summary>
        public VMColor()
        {
        }

        //! Constructor
        public VMColor(float r, float g, float b, float a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        //! Red getter
        /*!
         *  \param None
         *  \return Float value reffering to red channel
         */
        public float R { get; set; }
        //! Green getter
        /*!
        *  \param None
        *  \return Float value reffering to green channel
        */
        public float G { get; set; }
        //! Blue getter
        /*!
        *  \param None
        *  \return Float value reffering to blue channel
        */
        public float B { get; set; }
        //! Alpha getter
        /*!
        *  \param None
        *  \return Float value reffering to alpha channel
        */
        public float A { get; set; }

        public bool Equals(VMColor color)
        {
            // Channels are compared exactly, with no tolerance: 0.5f and 0.50001f differ, and a
            // NaN channel makes a color unequal even to itself. The argument must not be null,
            // since its members are read directly.
            if (color.R == R && color.G == G && color.B == B && color.A == A)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return 0;
        }


    }
}

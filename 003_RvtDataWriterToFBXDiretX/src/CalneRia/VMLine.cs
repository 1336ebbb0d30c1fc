using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using VPCommonUtils;
using ProductSettings;

namespace CalneRia
{
	//! VMLine class

	/*
	 * Line model stores data that is read from model file.
	 */
	public class VMLine : VMPartBase
	{
		/// <summary>
		/// Both lists start null; each entry of indices is a position in vertices.
		/// </summary>
		public List<Point3D> vertices = null;			///< Vertices of line
		public List<int> indices = null;				///< Indices to access vertices

		public VMMaterial lineMaterial = null;			///< Material of line type
		/// <summary>
		/// Starts at -1, outside any list range, and is set separately from lineMaterial.
		/// </summary>
		public int materialIndex = -1;					///< Material index of line type
	}
}

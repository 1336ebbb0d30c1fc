/*
 * Holds the settings of one camera view as plain values: position, target and up vector, field of
 * view and depth, scale, distance, a projection flag, view and left directions, a transformation
 * matrix and a string form of a transformation. Every property only reads or writes its backing
 * field, with no checks and no value derived from another. Keeping them consistent, such as
 * ViewDirection with CameraPosition and TargetPoint, is therefore up to the caller.
 */
using System.Runtime.CompilerServices;
using System.Windows.Media.Media3D;

namespace VMModelContainer
{
    public class BaseCamera
    {

        private string viewName;

        private Matrix3D transformationMatrix;

        /// <summary>
        /// Kept apart from transformationMatrix; nothing here converts between the two.
        /// </summary>
        private string transformationForPdf;

        /// <summary>
        /// Set by the three-argument constructor or the setters, and never tied to distance or
        /// viewDirection.
        /// </summary>
        private Point3D cameraPosition;
        private Point3D targetPoint;

        private Vector3D upVector;

        private double fieldOfView;

        private double fieldDepth;

        /// <summary>
        /// Single precision, unlike the other numeric settings, which are double.
        /// </summary>
        private float scaleFactor;

        /// <summary>
        /// Stored as given, not computed from cameraPosition and targetPoint.
        /// </summary>
        private double distance;

        /// <summary>
        /// Only a stored flag; no member here reads it to choose a projection.
        /// </summary>
        private bool prespectiveView;

        private Vector3D leftDirection;

        private Vector3D viewDirection;

        /// <summary>
        /// Not derived from TargetPoint minus CameraPosition and not normalized; whatever is
        /// assigned is returned as is.
        /// </summary>
        public Vector3D ViewDirection
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return viewDirection;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                viewDirection = value;
            }
        }
        /// <summary>
        /// Stored as given, like ViewDirection; nothing keeps it perpendicular to ViewDirection or
        /// UpVector.
        /// </summary>
        public Vector3D LeftDirection
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return leftDirection;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                leftDirection = value;
            }
        }

        public string ViewName
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return viewName;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                viewName = value;
            }
        }
        public bool PrespectiveView
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return prespectiveView;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                prespectiveView = value;
            }
        }


        /// <summary>
        /// A string, so it stays null until a value is assigned.
        /// </summary>
        public string TransformationForPdf
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return transformationForPdf;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                transformationForPdf = value;
            }
        }
        /// <summary>
        /// Sets only position, target and up vector; every other field keeps its type default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]

        public BaseCamera(Point3D cameraPosition, Point3D TargetPoint, Vector3D upVector)
        {
            this.cameraPosition = cameraPosition;
            this.targetPoint = TargetPoint;
            this.upVector = upVector;
        }
        /// <summary>
        /// Leaves every field at its type default, so the strings are null and the points and
        /// vectors are zero until set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]

        public BaseCamera()
        {
        }

        /// <summary>
        /// Matrix3D is a struct, so this getter returns a copy. Changing that copy in place, for
        /// example by calling Append on it, leaves the camera unchanged, and the result has to be
        /// assigned back.
        /// </summary>
        public Matrix3D TransformationMatrix
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return transformationMatrix;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                transformationMatrix = value;
            }
        }

        /// <summary>
        /// Point3D is a struct, so CameraPosition.X cannot be assigned through this property;
        /// assign a whole new Point3D instead.
        /// </summary>
        public Point3D CameraPosition
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return cameraPosition;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                cameraPosition = value;
            }
        }

        public Point3D TargetPoint
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return targetPoint;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                targetPoint = value;
            }
        }


        /// <summary>
        /// Neither normalized nor checked against the view or left direction.
        /// </summary>
        public Vector3D UpVector
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return upVector;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                upVector = value;
            }
        }

        /// <summary>
        /// Stored with no range check; zero until assigned when the parameterless constructor is
        /// used.
        /// </summary>
        public double FieldOfView
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fieldOfView;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fieldOfView = value;
            }
        }


        public double FieldDepth
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fieldDepth;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fieldDepth = value;
            }
        }


        /// <summary>
        /// Read and written as float, so a double value needs an explicit cast.
        /// </summary>
        public float ScaleFactor
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return scaleFactor;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                scaleFactor = value;
            }
        }


        public double Distance
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return distance;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                distance = value;
            }
        }
    }
}

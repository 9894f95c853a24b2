using System.Globalization;
using System.Linq;
using CSharpPlugin.ViewerCallback;

namespace CSharpPlugin.Parts.Camera
{
    /// <summary>
    /// Where the 3D view's camera stands (origin, target, up) and what it is doing.
    /// </summary>
    public class CameraState
    {
        public ImportedPoint3D Origin { get; set; }
        public ImportedPoint3D At { get; set; }
        public ImportedPoint3D Up { get; set; }
        public State State { get; set; }

        public CameraState()
        {
        }

        public CameraState(ImportedCameraState imported)
        {
            Origin = imported.Origin;
            At = imported.At;
            Up = imported.Up;
            State = imported.State;
        }

        /// <summary>"ox,oy,oz,ax,ay,az,ux,uy,uz" as the viewer applies a camera state.</summary>
        public string AsString()
        {
            return string.Join(",", new[] { Origin.X, Origin.Y, Origin.Z, At.X, At.Y, At.Z, Up.X, Up.Y, Up.Z }
                .Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }

        public CameraState(CameraState copyFrom)
        {
            Origin = copyFrom.Origin;
            At = copyFrom.At;
            Up = copyFrom.Up;
            State = copyFrom.State;
        }
    }
}

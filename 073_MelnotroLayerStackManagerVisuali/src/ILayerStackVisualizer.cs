using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Visualization
{
    /// <summary>
    /// Settings and actions a 3D layer stack viewer exposes to the rest of the application.
    /// </summary>
    public interface ILayerStackVisualizer
    {
        /// <summary>
        /// Gets or sets the selected sub stack.
        /// </summary>
        ILayerStack SelectedSubStack { get; set; }
        
        /// <summary>
        /// Gets or sets the show only selected sub stack.
        /// </summary>
        bool ShowOnlySelectedSubStack { get; set; }

        /// <summary>
        /// Gets or sets the show layer names on 3D view.
        /// </summary>
        bool ShowLayerNames { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether to show the 3D view.
        /// </summary>
        bool ShowIn3D { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show real layer thickness.
        /// </summary>
        bool ShowRealLayerThickness { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether to show space between layers.
        /// </summary>
        bool ShowSpaceBetweenLayers { get; set; }
        
        /// <summary>
        /// Gets or set the value indicating whether to show space between substacks.
        /// </summary>
        bool ShowSpaceBetweenSubStacks { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether to show straight conductors.
        /// </summary>
        bool ShowStraightConductors { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether camera is orthographic or perspective.
        /// </summary>
        bool IsCameraOrthographic { get; set; }

        /// <summary>
        /// Gets or sets the value shows whether in 3D view the camera controller is enabled.
        /// </summary>
        bool ManualCameraControl { get; set; }

        /// <summary>
        /// Updates the camera.
        /// </summary>
        void UpdateCamera();

        /// <summary>
        /// Rebuilds this instance.
        /// </summary>
        void Rebuild();

        /// <summary>
        /// Rebuilds the specified sub stack.
        /// </summary>
        void RebuildSubStack(ILayerStack subStack);

        /// <summary>
        /// Updates this instance.
        /// </summary>
        void Update();

        /// <summary>
        /// Call when General settings are changed.
        /// </summary>
        void OnGeneralSettingsChanged();
    }
}

using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELMELIA.LayoutViewer.BusinessLayer.Settings
{
    /// <summary>The layout viewer's application settings: the default layer palette and the muted opacity.</summary>
    [XmlRoot("LayoutViewer")]
    public class LayoutViewerSettings
    {
        /// <summary>Colours given to layers in order; empty uses the generated palette.</summary>
        [XmlIgnore]
        public List<System.Drawing.Color> DefaultSDColours { get; set; } = new List<System.Drawing.Color>();

        [XmlArray("DefaultColours")]
        [XmlArrayItem("Colour")]
        public int[] DefaultColoursArgb
        {
            get => DefaultSDColours.ConvertAll(c => c.ToArgb()).ToArray();
            set => DefaultSDColours = new List<int>(value ?? new int[0]).ConvertAll(System.Drawing.Color.FromArgb);
        }

        /// <summary>Opacity (0 to 1) of components and nets not in the selection.</summary>
        [XmlElement]
        public float MutedOpacity { get; set; } = 0.15f;

        /// <summary>The muted opacity as a percentage, as the options trackbar shows it.</summary>
        [XmlIgnore]
        public int MutedSDOpacity
        {
            get => (int)System.Math.Round(MutedOpacity * 100);
            set => MutedOpacity = value / 100f;
        }

        /// <summary>Whether selecting a net also shows the nets linked to it.</summary>
        [XmlElement]
        public bool ShowLinkedNets { get; set; }
    }

    /// <summary>The layer state and display units saved for one board of a project.</summary>
    public class PerBoardSettings
    {
        public PerBoardSettings()
        {
        }

        public PerBoardSettings(string boardName)
        {
            BoardName = boardName;
        }

        [XmlAttribute]
        public string BoardName { get; set; } = "";

        [XmlElement]
        public string DisplayUnits { get; set; }

        [XmlArrayItem("Layer")]
        public List<LayerData> LayerData { get; set; } = new List<LayerData>();

        [XmlArrayItem("Group")]
        public List<GroupData> GroupData { get; set; } = new List<GroupData>();
    }

    /// <summary>Loads and saves the layout viewer's project settings.</summary>
    public interface ILayoutProjectSettingsService
    {
        LayoutProjectSettings Load();
        void Save(LayoutProjectSettings settings);
    }

    /// <summary>Tells whether a board (or any board) of the project can be shown in the layout viewer.</summary>
    public interface ILayoutViewerAvailability
    {
        bool IsAvailable(string boardName);
        bool IsAvailable();
    }
}

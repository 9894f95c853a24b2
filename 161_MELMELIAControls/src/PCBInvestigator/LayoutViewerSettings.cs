/*
 * Keeps a layout viewer window's state and bounds in an XML-serializable shape and turns them back
 * into a SaveWindowSettings. The constructor fills in defaults of 800x600 at 0,0 in the Normal
 * state, SaveSettings overwrites them from a form, and State and WindowSettings read them back.
 * Those two computed properties are XmlIgnore, so only the Window element with its attributes is
 * written.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using MELMELIA.Common.Windows;

namespace MELMELIA.Controls.PCBInvestigator
{
  [XmlRoot("LayoutViewer")]
  public class LayoutViewerSettings
  {
    private const FormWindowState DefaultWindowState = FormWindowState.Normal;
    private const int DefaultXLocation = 0;
    private const int DefaultYLocation = 0;
    private const int DefaultWidth = 800;
    private const int DefaultHeight = 600;

    [XmlElement("Window")]
    public LayoutViewerWindow Window { get; set; }

    [XmlIgnore]
    public FormWindowState State
    {
      get
      {

        // WindowState is stored as text, so any string other than "Normal" or "Maximized", such as
        // "Minimized" or null, falls back to Normal.
        switch (Window.WindowState)
        {
          case "Normal":
            return FormWindowState.Normal;

          case "Maximized":
            return FormWindowState.Maximized;
        }

        return DefaultWindowState;
      }
    }

    [XmlIgnore]
    public SaveWindowSettings WindowSettings
    {
      get
      {
        // A new object is built on each read, so changes made to it do not flow back into Window.
        return new SaveWindowSettings(State, new Point(Window.XLocation, Window.YLocation), new Size(Window.Width, Window.Height));
      }
    }

    public LayoutViewerSettings()
    {
      Window = new LayoutViewerWindow
      {
        WindowState = DefaultWindowState.ToString(),
        XLocation = DefaultXLocation,
        YLocation = DefaultYLocation,
        Width = DefaultWidth,
        Height = DefaultHeight
      };
    }

    public void SaveSettings(FormWindowState windowState, Rectangle bounds)
    {
      // This stores the enum name, for example "Maximized", which State maps back to the enum
      // value.
      Window.WindowState = windowState.ToString();
      Window.XLocation = bounds.Left;
      Window.YLocation = bounds.Top;
      Window.Width = bounds.Width;
      Window.Height = bounds.Height;
    }

    [XmlRoot("Window")]
    public class LayoutViewerWindow
    {
      [XmlAttribute]
      public string WindowState { get; set; }
      [XmlAttribute]
      public int XLocation { get; set; }
      [XmlAttribute]
      public int YLocation { get; set; }
      [XmlAttribute]
      public int Width { get; set; }
      [XmlAttribute]
      public int Height { get; set; }
    }
  }
}

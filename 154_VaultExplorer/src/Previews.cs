using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DXP;
using RT_ClientServerInterface;
using RT_PCB;

namespace VaultExplorer.Common.RevisionAspects
{
    /// <summary>The previews' look.</summary>
    public static class Style
    {
        public static Color DefaultBorderColor => SystemColors.ControlDark;
    }
}

namespace VaultExplorer.Common.RevisionAspects.Classes.BasicPreviews
{
    /// <summary>A picture file shown whole (scaled to the control); the file is read into memory so it is not kept open.</summary>
    public class PreviewImage : IPreview
    {
        private readonly UserControl parentUserControl = new UserControl { Dock = DockStyle.Fill };
        private readonly PictureBox pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };

        public PreviewImage()
        {
            parentUserControl.Controls.Add(pictureBox);
        }

        public void UpdateView(string modelPath, string componentName = "")
        {
            ClearView();
            if (File.Exists(modelPath))
            {
                pictureBox.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(modelPath)));
            }
        }

        public UserControl GetControl() => parentUserControl;

        public void ClearView()
        {
            var image = pictureBox.Image;
            pictureBox.Image = null;
            image?.Dispose();
        }

        public void SetParameters(string args)
        {
        }
    }

    /// <summary>An HTML file shown in a web browser control.</summary>
    public class PreviewHtml : IPreview
    {
        private readonly UserControl parentUserControl = new UserControl { Dock = DockStyle.Fill };
        private WebBrowser browser;

        public void UpdateView(string modelPath, string componentName = "")
        {
            if (browser == null)
            {
                browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
                parentUserControl.Controls.Add(browser);
            }
            browser.Navigate(new System.Uri(Path.GetFullPath(modelPath)));
        }

        public UserControl GetControl() => parentUserControl;

        public void ClearView()
        {
            browser?.Navigate("about:blank");
        }

        public void SetParameters(string args)
        {
        }
    }

    /// <summary>A 3D model file shown by the PCB server's component painter in its 3D (DirectX) mode.</summary>
    public class Preview3DModel : PreviewBaseClass
    {
        private IExternalForm painterForm;

        public Preview3DModel(string serverName) : base(serverName, null)
        {
        }

        protected override string PreviewName => "3D model";

        private static IPCB_ServerInterface Server => global::PCB.GlobalVars.PCBServer;

        private IPCB_ComponentPainterView PainterView => painterForm as IPCB_ComponentPainterView;

        protected override IExternalForm CurrentExternalForm
        {
            get
            {
                if (Server != null && painterForm == null)
                {
                    painterForm = IPCB_ServerInterfaceHelper.CreateComponentPainter(Server) as IExternalForm;
                    PainterView?.SetDirectXMode();
                }
                return painterForm;
            }
        }

        public override void UpdateView(string modelPath, string componentName = "")
        {
            if (!File.Exists(modelPath) || !InitialiseExternalFormComponent())
            {
                return;
            }
            var name = string.IsNullOrWhiteSpace(componentName) ? Path.GetFileNameWithoutExtension(modelPath) : componentName;
            base.UpdateView(modelPath, name);
            PainterView?.SetComponentByPath(ComponentName, ModelPath);
            CurrentExternalComponent.SetExternalForm(CurrentExternalForm);
        }

        public override void ClearView()
        {
            if (CurrentExternalComponent == null)
            {
                return;
            }
            // An empty pattern and path blank the painter without releasing it.
            PainterView?.SetComponentByPath(string.Empty, string.Empty);
            CurrentExternalComponent.SetExternalForm(CurrentExternalForm);
        }
    }
}

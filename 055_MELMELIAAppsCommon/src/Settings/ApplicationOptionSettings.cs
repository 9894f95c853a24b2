/*
 * Serializable application options: whether layout settings are kept per project, the BSDL library
 * path, and a file-watch flag that raises an event whenever it is set. The BSDL path lives in a
 * local field until a library controller is autowired. After that, the getter reads from the
 * controller and the setter writes to both the field and the controller. OnAutoWire pushes the
 * field into the controller once wiring completes, so a path read from XML before wiring still
 * reaches it.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

using MELMELIA.BsdlLibrary;
using MELMELIA.DI;
using MELMELIA.Serialization;
using MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap;

namespace MELMELIA.AppsCommon.Settings
{
    [Serializable]
    public class ApplicationOptionSettings : ICanSerialize
    {
        [XmlElement]
        public bool StoreLayoutSettingsPerProject { get; set; } = true;

        #region Fields 

        [AutowireAttribute]
        private readonly ILibraryController m_libraryController;

        private string m_bsdlLibrary;

        #endregion

        #region Members

        [XmlElement]
        public string BSDLLibrary
        {
            // With no controller, as before autowiring or in an instance that is never wired, the
            // cached field is returned.
            get => m_libraryController == null ? m_bsdlLibrary : m_libraryController.GetBSDLPath();
            set
            {
                // The field is assigned before the controller call, so it keeps the new value even
                // when the controller rejects it with a BsdlLibraryException, which is swallowed.
                try
                {
                    m_bsdlLibrary = value;

                    m_libraryController?.SetBSDLPath(value);
                }
                catch (BsdlLibraryException)
                {
                }
            }
        }

        [XmlElement]
        public bool EnableFileWatch
        {
            get => m_enableFileWatch;
            set
            {
                m_enableFileWatch = value;
                // Fires on every assignment, including unchanged values and assignments made while
                // deserializing, always with a null sender.
                EnableFileWatchChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        #endregion

        #region Implementation : Fields

        private bool m_enableFileWatch = true;
        public event EventHandler EnableFileWatchChanged;

        #endregion

        #region Implementation : Methods

        public ApplicationOptionSettings()
        {
            // Default path, which deserialization can overwrite through the BSDLLibrary setter.
            m_bsdlLibrary = BsdlLibraryFactory.DefaultBsdlLibraryPath;
        }

        [PostAutowire]
        private void OnAutoWire()
        {
            try
            {
                // Passes the path cached before wiring, such as one read from the options file, to
                // the controller; rejection is ignored here as in the setter.
                m_libraryController.SetBSDLPath(m_bsdlLibrary);
            }
            catch (BsdlLibraryException)
            {
            }
        }

        #endregion
    }
}

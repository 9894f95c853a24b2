/*
 * Grid that shows, through SetModel, the model the injected controller returns for the chosen
 * AuthModule. It populates when Module is set after injection, or from PostAutowire when a
 * non-None module was set before injection.
 */
using SourceGrid;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.Controllers;
using MELMELIA.Core.Properties;
using MELMELIA.DI;
using MELMELIA.Hwif;

namespace MELMELIA.Controls
{
    public class CheckedOutLicencesGrid : ModelGrid
    {
        [Autowire]
        private readonly CheckedOutLicencesGridController m_controller;

        private AuthModule m_module;

        public AuthModule Module
        {
            set
            {
                m_module = value;

                // Before injection the controller is null, so the setter only stores the module
                // and leaves loading to PostAutowire.
                if (m_controller != null)
                {
                    PopulateAsync();
                }
            }

            get { return m_module; }
        }

        [PostAutowire]
        private void PostAutowire()
        {
            if (m_module != AuthModule.None)
            {
                PopulateAsync();
            }
        }

        private async void PopulateAsync()
        {
            SetModel(await m_controller.GetModel(m_module));
        }
    }
}

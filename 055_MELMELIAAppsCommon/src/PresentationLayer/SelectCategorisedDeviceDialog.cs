/*
 * A device selection dialog whose selector categories come from an injected device settings
 * controller. The categories are built once at construction and rebuilt whenever SetDevicePool
 * changes the context board.
 */
using System;

using MELMELIA.AppsCommon.Settings;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Selectors;
using MELMELIA.Controls.Settings;
using MELMELIA.DI;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    [NonDesignable]
    public class SelectCategorisedDeviceDialog : SelectDeviceDialog
    {
        [Autowire]
        private readonly IDeviceSettingsController m_deviceSettingsController;

        public SelectCategorisedDeviceDialog(IAutowirer autowirer, IXJFormSettings settings) : base(autowirer, settings)
        {
            // Wire must run before the next line, because m_deviceSettingsController is only
            // filled by injection.
            autowirer.Wire(this);

            m_deviceSelector.CreateCategoriesAndPopulate(m_deviceSettingsController.SelectorCategories);
        }

        public void SetDevicePool(Board contextBoard = null, Predicate<DeviceDescriptor> filter = null)
        {
            SetFilter(filter);

            SetContextBoard(contextBoard);
        }

        private void SetContextBoard(Board contextBoard)
        {
            // The board is assigned before repopulating, so the rebuilt categories use the new
            // context board.
            m_deviceSelector.ContextBoard = contextBoard;
            m_deviceSelector.CreateCategoriesAndPopulate(m_deviceSettingsController.SelectorCategories);
        }
    }
}

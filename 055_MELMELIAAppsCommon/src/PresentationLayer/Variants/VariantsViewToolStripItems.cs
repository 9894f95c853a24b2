/*
 * Gives one set of toolstrip items that drives two view-item state controllers: a root controller
 * that is always present and an optional variant controller. Device, pin, net and clear calls go
 * to both controllers, root first. The variant controller is either passed to the constructor, or
 * arrives later through a scope collection registered with the variant scope manager that calls
 * SetupVariantStateController. The variant controller is attached only to the explore item, plus
 * the schematic item when the current variant has schematic files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using MELMELIA.AppsCommon.BusinessLayer.Variants;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.DI;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.AppsCommon.PresentationLayer.Variants
{
    [Lifetime(Lifetime.Scope, ManualRegistration = true)]
    public class VariantsViewToolStripItems : ViewToolStripItemsBase, IViewToolStripItems
    {
        readonly IProjectState m_projectState;
        readonly VariantProjectScopeManager m_scopeManager;
        readonly ScopeCollection m_scopeCollection;

        readonly IViewItemsStateController m_rootStateController;
        /// <summary>
        /// Null until a variant controller is set up, so every use checks for null.
        /// </summary>
        IViewItemsStateController m_variantStateController;

        /// <summary>
        /// True when the current variant has at least one board with schematic files; recomputed on
        /// each setup.
        /// </summary>
        bool m_showVariantSchematic;

        public VariantsViewToolStripItems(IProjectState projectState,
                                                        IViewItemsStateController rootStateController,
                                                        VariantProjectScopeManager scopeManager)
        {
            m_projectState = projectState;
            m_rootStateController = rootStateController;
            m_scopeManager = scopeManager;

            // The single entry pairs the setup callback with null, so the variant controller is
            // supplied through the scope manager and not through this constructor.
            m_scopeCollection = new ScopeCollection
            {
                { new Action<IViewItemsStateController>(x => SetupVariantStateController(x)), null}
            };

            m_scopeManager.AddCollection(m_scopeCollection);
        }

        public VariantsViewToolStripItems(IProjectState projectState,
                                                        IViewItemsStateController rootStateController,
                                                        IViewItemsStateController variantStateController,
                                                        VariantProjectScopeManager scopeManager)
        {
            m_projectState = projectState;
            m_rootStateController = rootStateController;
            m_scopeManager = scopeManager;

            // This constructor leaves m_scopeCollection null, so Dispose has nothing to remove
            // from the scope manager.
            SetupVariantStateController(variantStateController);
        }

        protected override void Dispose(bool disposing)
        {
            if (m_scopeCollection != null)
                m_scopeManager.RemoveCollection(m_scopeCollection);

            base.Dispose(disposing);
        }

        public void SetDevices(IEnumerable<DeviceDescriptor> devices) => BothControllers(c => c.SetDevices(devices));
        public void SetPins(IEnumerable<PinDescriptor> pins) => BothControllers(c => c.SetPins(pins));
        public void SetNets(IEnumerable<NetDescriptor> nets) => BothControllers(c => c.SetNets(nets));
        public void SetLinkedNet(LinkedNetDescriptor linkedNet) => BothControllers(c => c.SetLinkedNet(linkedNet));

        public void ActivateVariantController(bool activate)
        {
            // IsActivated decides whether DropDownOpened refreshes the variant controller's button
            // state.
            if (m_variantStateController != null)
                m_variantStateController.IsActivated = activate;
        }

        public void ClearAll() => BothControllers(c => c.ClearAll());

        protected override void SetItems(ToolStripMenuItem explore, ToolStripMenuItem analyser, ToolStripMenuItem schematic, ToolStripMenuItem layoutSelect, ToolStripMenuItem layoutAddToSelection, ToolStripMenuItem layoutRemoveFromSelection)
        {
            m_rootStateController.SetItems(explore, analyser, schematic, layoutSelect, layoutAddToSelection, layoutRemoveFromSelection);
            // Null items keep the variant controller away from analyser and layout entries, so
            // only the root controller drives them.
            m_variantStateController?.SetItems(explore, null, m_showVariantSchematic ? schematic : null, null, null, null);
        }

        protected override void DropDownOpened(object sender, EventArgs e)
        {
            m_rootStateController.SetButtonState();
            if (m_variantStateController?.IsActivated == true)
                m_variantStateController.SetButtonState();

            // Analyser availability is taken from the root controller alone.
            if (m_analyserToolstripItem != null && m_showItems)
                m_analyserToolstripItem.Available = m_rootStateController.IsAnalyserAvailable;

            ItemCollection.NormaliseSeparators();
        }

        void SetupVariantStateController(IViewItemsStateController variantStateController)
        {
            // The previous variant controller unsubscribes from the items before it is replaced.
            m_variantStateController?.UnsubscribeItems();
            m_variantStateController = variantStateController;

            // The variant is matched by name; no match gives null, which hides the variant
            // schematic.
            Variant variant = m_projectState.Preamble.Variants.FirstOrDefault(v => v.Name == m_scopeManager.CurrentVariantName);

            m_showVariantSchematic = variant != null && variant.BoardData.Values.Any(bvd => bvd.SchematicFiles.Any());

            // When ItemCollection is still null, the items are attached later, when SetItems runs.
            if (ItemCollection != null)
            {
                ToolStripMenuItem s = m_showVariantSchematic ? m_schematicToolstripItem : null;
                m_variantStateController?.SetItems(m_exploreToolstripItem, null, s, null, null, null);
            }
        }

        void BothControllers(Action<IViewItemsStateController> controllerAction)
        {
            // The root controller always runs first; the variant controller runs only when one is
            // set.
            controllerAction(m_rootStateController);

            if (m_variantStateController != null)
                controllerAction(m_variantStateController);
        }
    }
}

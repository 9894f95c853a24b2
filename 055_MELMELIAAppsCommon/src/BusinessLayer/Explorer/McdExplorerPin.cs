/*
 * Explorer pin for a multicore JTAG component that forwards JTAG-related data to a matching core
 * pin on the multicore board. The constructor picks that core pin from the component's multicore
 * mapping and builds an explorer pin for it. JtagProperties, PinAccessNoJtag and the JTAG-related
 * columns then use the core pin, falling back to the base behaviour when no core pin exists.
 */
using System.Linq;
using MELMELIA.AppsCommon.BusinessLayer.Explorer.Components;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
    internal class McdExplorerPin : ExplorerPin
    {
        private readonly NCPin m_coreNcPin;
        private readonly ExplorerPin m_corePin;

        public McdExplorerPin(PinDescriptor pin,
                              IQueryPinController queryPin,
                              INetClassesController netClasses,
                              IQueryNetController queryNet,
                              IQueryDeviceController queryDevice,
                              ExplorerComponentFactory componentFactory,
                              IExplorerNetFactory netFactory,
                              IExplorerPinFactory pinFactory) : 
            base(pin, queryPin, netClasses, queryNet, queryDevice, componentFactory, netFactory)
        {
            // This assumes the pin has a net-classes record; ExplorerPinFactory only builds this
            // type after checking that.
            var ncPin = netClasses.GetNCPin(pin);
            var ncDevice = ncPin.Component;
            var ncBoard = ncDevice.MulticoreBoard;
            
            // Ordering by "is Bscan" puts non-Bscan pins first, since false sorts before true. For
            // example, core pins [Bscan, Input] select the Input pin. A Bscan pin is chosen only
            // when it is the only kind, and null is the result when there are none.
            m_coreNcPin = ncDevice.MultiCoreMapping.GetCorePins(ncPin).OrderBy(p => p.Type == NCPinType.Bscan).FirstOrDefault();
            if (m_coreNcPin != null)
            {
                // The core pin is addressed on the multicore board under the core component's
                // reference and its own pin number, which may differ from this pin's key.
                var corePinDesc = new PinDescriptor(new DeviceDescriptor(ncBoard.Name, m_coreNcPin.Component.Reference), m_coreNcPin.PinNum);

                // Created through the factory, so the core pin becomes a McdExplorerPin itself if
                // its component is also multicore.
                m_corePin = pinFactory.Create(corePinDesc);
            }
        }

        internal override TreeListComboTable JtagProperties()
        {
            // Returns null when there is no core pin or the core pin's type is None.
            if (m_coreNcPin == null || m_coreNcPin.Type == NCPinType.None)
            {
                return null;
            }
            return m_corePin.JtagProperties();
        }

        protected override string PinAccessNoJtag(PinAccessCollection accessCollection)
        {
            // Access is computed from the core net-classes pin instead of this pin.
            return PinAccessNoJtag(m_coreNcPin, accessCollection);
        }

        internal override string ColumnToDisplayString(Column column, GetPropertiesServices services, ColumnToDisplayInfo info)
        {
            // The listed columns are rendered by the core pin with core-pin info. Other columns,
            // and all columns when there is no core pin, are rendered by the base class with this
            // pin's info.
            switch (column)
            {
                case Column.PinName:
                case Column.Type:
                case Column.InputCell:
                case Column.ControlCell:
                case Column.OutputCell:
                case Column.DisableValue:
                case Column.DotSixEnabled:
                    if (m_corePin != null)
                    {
                        var colInfo = new ColumnToDisplayInfo(info.NetDescriptor, info.Net, m_coreNcPin, true);
                        return m_corePin.ColumnToDisplayString(column, services, colInfo);
                    }
                    break;
            }
            var renderInfo = new ColumnToDisplayInfo(info.NetDescriptor, info.Net, info.Pin, true);
            return base.ColumnToDisplayString(column, services, renderInfo);
        }

        /// <summary>
        /// The new keyword hides the base class's Factory delegate so this type's factory returns
        /// McdExplorerPin.
        /// </summary>
        public new delegate McdExplorerPin Factory(PinDescriptor pin); //Factory Delegate
    }
}

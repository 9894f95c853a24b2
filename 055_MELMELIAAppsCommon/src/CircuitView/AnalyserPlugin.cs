/*
 * Builds Analyser context-menu entries for selected nets, devices and pins, and forwards the
 * chosen action to the goto-analyser controller. GetViewablePins, IsDeviceViewable and
 * IsPinViewable each require the Licensed module and the matching goto operation to be available.
 * When a default chain profile is set, the target device must also appear in that profile's chain
 * order. The menu builders filter their input through these checks. For exactly one target they
 * yield flat items, for several they yield one submenu per action, and for none they yield
 * nothing. Clicking an item calls back into ViewPin, ViewDevice or AddToPinWatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.CircuitView {
    /// <summary>
    /// Holds only the injected collaborators and caches nothing, so every call re-evaluates the
    /// licence, controller availability and default profile.
    /// </summary>
    internal class AnalyserPlugin : IAnalyserPlugin {
        private readonly IGotoAnalyserController m_gotoAnalyserController;
        private readonly IQueryDeviceController m_queryDevice;
        private readonly IQueryNetController m_queryNet;
        private readonly IQueryPinController m_queryPin;
        private readonly INetClassesController m_netClasses;
        private readonly ILicenceCheck m_licenceCheck;
        private readonly IChainDescription m_chainDescription;

        public AnalyserPlugin( IGotoAnalyserController gotoAnalyserController, IQueryDeviceController queryDevice, IQueryNetController queryNet, IQueryPinController queryPin,
                               INetClassesController netClasses, ILicenceCheck licenceCheck, IChainDescription chainDescription ) {
            m_gotoAnalyserController = gotoAnalyserController;
            m_queryDevice = queryDevice;
            m_queryNet = queryNet;
            m_queryPin = queryPin;
            m_netClasses = netClasses;
            m_licenceCheck = licenceCheck;
            m_chainDescription = chainDescription;
        }

        /// <summary>
        /// Starts from the JTAG pins connected to the net. When a default profile exists, it keeps
        /// only pins whose device equals the descriptor of a component in that profile's chain
        /// order. The Where is deferred, so the filtering runs when the caller enumerates the
        /// result.
        /// </summary>
        public IEnumerable<PinDescriptor> GetViewablePins( NetDescriptor net ) {
            if( !m_licenceCheck.IsAvailable( AuthModule.Licensed ) || !m_gotoAnalyserController.GotoPinAvailable ) { return Enumerable.Empty<PinDescriptor>(); }

            IEnumerable<PinDescriptor> jtagPins = m_queryNet.ConnectedJtagPins( net );
            if( m_chainDescription.DefaultProfile != null ) {
                IEnumerable<NCComponent> chain = m_chainDescription.ProfileChainOrder( m_chainDescription.DefaultProfile );
                jtagPins = jtagPins.Where( jp => chain.Any( c => c.ToDescriptor().Equals( jp.Device ) ) );
            }
            return jtagPins;
        }

        public bool IsNetViewable( NetDescriptor pin ) {
            return false;
        }

        /// <summary>
        /// Runs only when enumerated. Pins from all nets are merged and de-duplicated, and pins
        /// with no NCPin are dropped. The rest are sorted by display net name and then by
        /// NCPinComparer, so the submenu order is stable across calls.
        /// </summary>
        public IEnumerable<ToolStripMenuItem> GetNetContextMenuItems( List<NetDescriptor> nets ) {
            var viewablePins = nets
                               .SelectMany( n => GetViewablePins( n ) )
                               .Distinct()
                               .Select( p => new { Descriptor = p, NCPin = m_netClasses.GetNCPin( p ) } )
                               .Where( x => x.NCPin != null )
                               .OrderBy( x => x.NCPin.DisplayNet.DisplayName )
                               .ThenBy( x => x.NCPin, NCPinComparer.Instance ).ToList();
            if( viewablePins.Count == 1 ) {
                foreach( ToolStripMenuItem i in CreateSingleItemContextMenuItems( viewablePins.First().Descriptor ) ) {
                    yield return i;
                }
            } else if( viewablePins.Count > 1 ) {
                // Net names are appended only when the pins span more than one display net. For
                // example, pins on nets A and B show "(A)" and "(B)" after the pin, while pins all
                // on one net use plain ToString.
                bool includeNetNameInPinDisplayName = viewablePins.Select( x => x.NCPin.DisplayNet ).Distinct().Count() > 1;
                var displayNames = new Dictionary<PinDescriptor, string>();
                foreach( var x in viewablePins ) {
                    string displayName;
                    if( includeNetNameInPinDisplayName ) {
                        displayName = string.Format( "{0:dc} ({1})", x.Descriptor, x.NCPin.DisplayNet.DisplayName );
                    } else {
                        displayName = x.Descriptor.ToString();
                    }
                    displayNames[x.Descriptor] = displayName;
                }

                // Every descriptor passed below is a key added in the loop above, so this lookup
                // cannot miss.
                Func<PinDescriptor, string> getPinText = p => displayNames[p];

                foreach( ToolStripMenuItem i in CreateMultipleItemContextMenuItems( viewablePins.Select( x => x.Descriptor ), getPinText ) ) {
                    yield return i;
                }
            }
        }

        /// <summary>
        /// Keeps the caller's order and does no de-duplication. One viewable device gives a single
        /// Show item, several give a Show submenu, and none gives no items.
        /// </summary>
        public IEnumerable<ToolStripMenuItem> GetDeviceContextMenuItems( List<DeviceDescriptor> devices ) {
            List<DeviceDescriptor> viewableComponents = devices.Where( c => IsDeviceViewable( c ) ).ToList();

            if( viewableComponents.Count == 1 ) {
                foreach( ToolStripMenuItem i in CreateSingleItemContextMenuItems( viewableComponents[ 0 ] ) ) {
                    yield return i;
                }
            } else if( viewableComponents.Count > 1 ) {
                foreach( ToolStripMenuItem i in CreateMultipleItemContextMenuItems( viewableComponents ) ) {
                    yield return i;
                }
            }
        }

        /// <summary>
        /// Unlike the net path, pins keep their input order, are not de-duplicated, and are
        /// labelled with plain ToString in the submenus.
        /// </summary>
        public IEnumerable<ToolStripMenuItem> GetPinContextMenuItems( List<PinDescriptor> pins ) {
            List<PinDescriptor> viewablePins = pins.Where( p => IsPinViewable( p ) ).ToList();
            if( viewablePins.Count == 1 ) {
                foreach( ToolStripMenuItem i in CreateSingleItemContextMenuItems( viewablePins[ 0 ] ) ) {
                    yield return i;
                }
            } else if( viewablePins.Count > 1 ) {
                foreach( ToolStripMenuItem i in CreateMultipleItemContextMenuItems( viewablePins,
                                                                                           p => p.ToString() ) ) {
                    yield return i;
                }
            }
        }

        /// <summary>
        /// &amp;&amp; short-circuits, so the profile's chain order is fetched only after the
        /// licence, JTAG and availability checks pass. A null default profile means no chain
        /// restriction.
        /// </summary>
        public bool IsDeviceViewable( DeviceDescriptor device ) {
            return m_licenceCheck.IsAvailable( AuthModule.Licensed ) && m_queryDevice.IsJTAGComponent( device ) && m_gotoAnalyserController.GotoComponentAvailable &&
                   ( m_chainDescription.DefaultProfile == null ||
                     m_chainDescription.ProfileChainOrder( m_chainDescription.DefaultProfile ).Where( d => d.ToDescriptor().Equals( device ) ).Any() );
        }

        /// <summary>
        /// ViewDevice, ViewPin and AddToPinWatch add no checks of their own. Menu items are only
        /// built for targets that passed the viewability filters.
        /// </summary>
        public void ViewDevice( DeviceDescriptor device ) {
            m_gotoAnalyserController.GotoComponent( device );
        }

        public bool IsPinViewable( PinDescriptor pin ) {
            return m_licenceCheck.IsAvailable( AuthModule.Licensed ) && m_queryDevice.IsJTAGComponent( pin.Device ) && m_gotoAnalyserController.GotoPinAvailable &&
                   ( m_chainDescription.DefaultProfile == null ||
                     m_chainDescription.ProfileChainOrder( m_chainDescription.DefaultProfile ).Where( d => d.ToDescriptor().Equals( pin.Device ) ).Any() );
        }

        public void ViewPin( PinDescriptor pin ) {
            m_gotoAnalyserController.GotoPin( pin );
        }

        public void AddToPinWatch( PinDescriptor pin ) {
            m_gotoAnalyserController.AddToPinWatch( pin );
        }

        /// <summary>
        /// Yields a Show item and an Add-to-Pin-Watch item, in that order. Each lambda captures x,
        /// so the click acts on this pin. The '&amp;' marks the WinForms access key.
        /// </summary>
        private IEnumerable<ToolStripMenuItem> CreateSingleItemContextMenuItems( PinDescriptor x ) {
            string viewPinText = string.Format( "Show {0:bdc} in &Analyser", x );
            yield return new ToolStripMenuItem( viewPinText, Resources.AnalyserOnMenu ).OnClick( () => ViewPin( x ) );
            string addPinText = string.Format( "Add {0:bdc} to Analyser &Pin Watch", x );
            yield return new ToolStripMenuItem( addPinText, Resources.pinwatch ).OnClick( () => AddToPinWatch( x ) );
        }

        private IEnumerable<ToolStripMenuItem> CreateSingleItemContextMenuItems( DeviceDescriptor x ) {
            string viewComponentText = string.Format( "Show {0:c} in &Analyser", x );
            yield return new ToolStripMenuItem( viewComponentText, Resources.AnalyserOnMenu ).OnClick( () => ViewDevice( x ) );
        }

        /// <summary>
        /// viewablePins is enumerated twice, once per submenu, so both submenus list the same pins
        /// in the same order with the same text from getPinText.
        /// </summary>
        private IEnumerable<ToolStripMenuItem> CreateMultipleItemContextMenuItems( IEnumerable<PinDescriptor> viewablePins, Func<PinDescriptor, string> getPinText ) {
            var viewPinMenu = new ToolStripMenuItem( "Show in &Analyser", Resources.AnalyserOnMenu );
            foreach( PinDescriptor p in viewablePins ) {
                // The foreach variable is a fresh variable per iteration in C# 5 and later, so
                // each click lambda targets its own pin rather than the last one.
                viewPinMenu.DropDownItems.Add( new ToolStripMenuItem( getPinText( p ) ).OnClick( () => ViewPin( p ) ) );
            }
            yield return viewPinMenu;

            var viewAddPinMenu = new ToolStripMenuItem( "Add to Analyser &Pin Watch", Resources.pinwatch );
            foreach( PinDescriptor p in viewablePins ) {
                viewAddPinMenu.DropDownItems.Add( new ToolStripMenuItem( getPinText( p ) ).OnClick( () => AddToPinWatch( p ) ) );
            }
            yield return viewAddPinMenu;
        }

        /// <summary>
        /// Devices get only a Show submenu, because pin watch applies only to pins. Entries use the
        /// "c" descriptor format.
        /// </summary>
        private IEnumerable<ToolStripMenuItem> CreateMultipleItemContextMenuItems( IEnumerable<DeviceDescriptor> viewableDevices ) {
            var viewComponentMenu = new ToolStripMenuItem( "Show in &Analyser", Resources.AnalyserOnMenu );
            foreach( DeviceDescriptor comp in viewableDevices ) {
                viewComponentMenu.DropDownItems.Add( new ToolStripMenuItem( comp.ToString( "c" ) ).OnClick( () => ViewDevice( comp ) ) );
            }
            yield return viewComponentMenu;
        }
    }
}

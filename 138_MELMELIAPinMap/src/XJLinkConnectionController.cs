/*
 * Answers how the pins of the XJLink board's "PINS" component connect through connectors to pins
 * on other boards in an NCCircuit, and which mapping usage each header pin has. A header pin is
 * found by comparing its PinNum string with a mapping pin number, and mapping.Pins is indexed by
 * pin number minus one, so pin numbers are treated as 1-based. Connections are read from a net's
 * super-net, and a net that is its own super-net counts as having no connectors. Several public
 * methods return empty, null or false when the circuit has no XJLink board.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using MELMELIA.NetClasses;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.PinMap
{
	 public class XJLinkConnectionController
	 {
		  private readonly NCCircuit m_circuit;

		  public NCBoard XJLink { get { return m_circuit.XJLinkBoard; } }

		  public XJLinkConnectionController( NCCircuit circuit )
		  {
				m_circuit = circuit;
		  }

		  public IEnumerable<NCPin> GetXJLinkHeaderPins()
		  {
				if( XJLink == null )
					 return Enumerable.Empty<NCPin>();

				return XJLink.GetComponent( "PINS" ).Pins;
		  }

		  /// <summary>
		  /// A mapped pin number with no matching header pin adds a null entry to the list.
		  /// </summary>
		  public IEnumerable<NCPin> GetXJLinkHeaderPins( PinMapping mapping, PinUsage usage )
		  {
				if( XJLink == null )
					 return Enumerable.Empty<NCPin>();

				var pins = new List<NCPin>();
				IEnumerable<uint> pinNums = mapping.FindPinUsage( usage );
				foreach( uint pinNum in pinNums )
				{
					 pins.Add( GetXJLinkHeaderPin( ( int )pinNum ) );
				}
				return pins;
		  }

		  public NCPin GetXJLinkHeaderPin( int pinNum )
		  {
				if( XJLink == null )
					 return null;

				// Compares PinNum text with the decimal form of pinNum, so a PinNum of "07" would
				// not match 7.
				return XJLink.GetComponent( "PINS" ).Pins.Where( p => p.PinNum == pinNum.ToString() ).FirstOrDefault();
		  }

		  public IEnumerable<NCPin> GetConnectorPins( PinMapping mapping, PinUsage usage )
		  {
				IEnumerable<uint> pinNums = mapping.FindPinUsage( usage );
				List<NCPin> pins = new List<NCPin>();
				foreach( uint pinNum in pinNums )
				{
					 NCPin pin = GetXJLinkHeaderPin( ( int )pinNum );
					 if( pin != null )
						  pins.AddRange( GetConnectorPins( pin ) );
				}
				return pins;
		  }

		  /// <summary>
		  /// For each connector in the pin's super-net that includes this header pin, adds that
		  /// connector's pin on another board. That pin is null if all of the connector's pins are
		  /// on the XJLink board.
		  /// </summary>
		  public IEnumerable<NCPin> GetConnectorPins( NCPin xjlinkPin )
		  {
				if( xjlinkPin.Component.Board != XJLink )
					 throw new ArgumentException( string.Format( "Pin {0} is not on the XJLink header", xjlinkPin.DisplayName ) );

				if( xjlinkPin.Net == xjlinkPin.Net.SuperNet )
					 return Enumerable.Empty<NCPin>();

				List<NCPin> pins = new List<NCPin>();
				IEnumerable<NCConnectionBase> connectors = ( xjlinkPin.Net.SuperNet as NCSuperNet ).Connectors;
				foreach( NCConnectionBase connection in connectors )
				{
					 NCConnector connector = connection as NCConnector;
					 if( ( connector != null ) && connector.Pins.Contains( xjlinkPin ) )
					 {
						  pins.Add( GetConnectorPinOnBoard( connector ) );
					 }
				}
				return pins;
		  }

		  /// <summary>
		  /// Works in the other direction from GetConnectorPins. When direct is true, only XJLink
		  /// connectors that contain pin itself count; when false, any XJLink connector in the same
		  /// super-net contributes its header pin.
		  /// </summary>
		  public IEnumerable<NCPin> GetConnectedXJLinkPins( NCPin pin, bool direct )
		  {
				if( pin.Net == pin.Net.SuperNet )
					 return Enumerable.Empty<NCPin>();

				var pins = new List<NCPin>();
				IEnumerable<NCConnectionBase> connectors = ( pin.Net.SuperNet as NCSuperNet ).Connectors.Where( c => c.IsOnBoard( XJLink ) );
				foreach( NCConnectionBase cBase in connectors )
				{
					 NCConnector connector = cBase as NCConnector;
					 if( connector != null )
					 {
						  if( direct )
						  {
								if( !connector.Pins.Any( p => p == pin ) )
									 continue;
						  }

						  NCPin xjlinkPin = GetConnectorPinOnXJLink( connector );
						  pins.Add( xjlinkPin );
					 }
				}
				return pins;
		  }

		  public PinUsage GetXJLinkPinUsageType( PinMapping mapping, NCPin xjlinkPin )
		  {
				PinUsage usage = PinUsage.Input;
				int pinNumber;
				// A PinNum that is not numeric defaults to Input. Example: "3" reads
				// mapping.Pins[2].
				if( int.TryParse( xjlinkPin.PinNum, out pinNumber ) )
				{
					 usage = mapping.Pins[pinNumber - 1].Usage;
				}
				return usage;
		  }

		  /// <summary>
		  /// Marks header pins mapped as PIO as external hardware test points, then reruns the net
		  /// checks so they see the new flag.
		  /// </summary>
		  public void UpdateExternalXJLinkAccessibility( PinMapping mapping )
		  {
				foreach( NCPin pin in GetXJLinkHeaderPins() )
				{
					 pin.IsExternalHardwareTestPoint = ( GetXJLinkPinUsageType( mapping, pin ) == PinUsage.PIO );
					 pin.Net.RunAllChecks();
				}
		  }

		  public bool ConnectionsToXJLinkAdded()
		  {
				if( XJLink == null )
					 return false;

				foreach( NCPin xjlinkPin in GetXJLinkHeaderPins() )
				{
					 if( GetConnectorPins( xjlinkPin ).Any() )
						  return true;
				}
				return false;
		  }

		  /// <summary>
		  /// Returns true if the header has no pins at all, since no pin fails the test.
		  /// </summary>
		  public bool ConnectionsAddedForAllPins()
		  {
				if( XJLink == null )
					 return false;

				foreach( NCPin xjlinkPin in GetXJLinkHeaderPins() )
				{
					 if( !GetConnectorPins( xjlinkPin ).Any() )
						  return false;
				}
				return true;
		  }

		  /// <summary>
		  /// Takes a 1-based pinNum. A PIO pin reports its PIO pin name; any other pin reports its
		  /// usage name.
		  /// </summary>
		  public string GetXJLinkPinUsage( uint pinNum, PinMapping mapping )
		  {
				PinUsage pinUsage = mapping.Pins[( int )pinNum - 1].Usage;
				if( pinUsage == PinUsage.PIO )
				{
					 return mapping.FindPioPin( pinNum ).Name;
				}
				return pinUsage.ToString();
		  }

		  /// <summary>
		  /// Takes the connector's first pin that is not on the XJLink board, or null if there is
		  /// none.
		  /// </summary>
		  private NCPin GetConnectorPinOnBoard( NCConnector connector )
		  {
				return connector.Pins.Where( p => p.Component.Board != XJLink ).FirstOrDefault();
		  }

		  private NCPin GetConnectorPinOnXJLink( NCConnector connector )
		  {
				return connector.Pins.Where( p => p.Component.Board == XJLink ).FirstOrDefault();
		  }
	 }
}

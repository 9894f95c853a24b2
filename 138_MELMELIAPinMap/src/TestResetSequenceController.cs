/*
 * Edits the set steps of a test-reset sequence; each set step holds pin settings with drive
 * values. A pin counts as changed in a step when its value differs from its nearest earlier
 * setting, or from Low if there is none. The rule kept here is that one step may change pins on
 * only one kind of hardware: XJLink header pins, or the external pins of a single board. Checked
 * edits go through SetPinState. It tests that rule with CheckToggleAllowed, then writes the value
 * with SetDriveValue, which can carry the value into later set steps, and raises SequenceModified.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Common;
using MELMELIA.Collections;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.PinMap
{
	 public class TestResetSequenceController
		{
		  private Sequence m_sequence;
		  private PinMapping m_pinmapping;

		  public Sequence Sequence
		  {
				get { return m_sequence; }
				set { m_sequence = (value == null) ? throw new ArgumentNullException() : value; }
		  }

		  public PinMapping PinMapping
		  {
				get { return m_pinmapping; }
				set { m_pinmapping = (value == null) ? throw new ArgumentNullException() : value; }
		  }

		  /// <summary>
		  /// Raised after each applied value change, so a single MoveSetStep can raise it several
		  /// times: once per SetPinState call that writes a value, and once more at the end.
		  /// </summary>
		  public event EventHandler SequenceModified;

		  public TestResetSequenceController( Sequence sequence, PinMapping mapping )
		  {
				m_sequence = sequence;
				m_pinmapping = mapping;
		  }

		  /// <summary>
		  /// A lazy iterator, so nothing runs until the result is enumerated. It yields PIO pins by
		  /// name first, then one entry per fixed-function usage found in mapping.Pins, skipping
		  /// anything in usedPins. Adding each yielded pin to the sets means a name or usage that
		  /// appears twice in the mapping is offered once. It reads the mapping argument, not
		  /// m_pinmapping.
		  /// </summary>
		  public IEnumerable<SetStepPin> GetAvailableSequencePins( IEnumerable<SetStepPin> usedPins, PinMapping mapping )
		  {
				// Make sure we don't return the same PIO pin twice
				HashSet<string> usedPioPins = usedPins.Where( t => t.Usage == PinUsage.PIO ).Select( t => t.PioPinName ).ToSet();
				foreach( PioPin pin in mapping.PioPins )
				{
					 if( !usedPioPins.Contains( pin.Name ) )
					 {
						  usedPioPins.Add( pin.Name );
						  yield return new SetStepPin( pin.Name );
					 }
				}

				// Make sure we don't return the same non-PIO pin twice
				HashSet<PinUsage> usedUsages = usedPins.Where( t => t.Usage != PinUsage.PIO ).Select( t => t.Usage ).ToSet();
				for( uint pinIndex = 0; pinIndex < mapping.Pins.Length; pinIndex++ )
				{
					 PinUsage usedFor = mapping.Pins[pinIndex].Usage;
					 // Only the usages listed here are offered; a pin with any other usage is
					 // skipped.
					 switch( usedFor )
					 {
						  case PinUsage.TCK:
						  case PinUsage.TMS:
						  case PinUsage.TDI:
						  case PinUsage.TDO:
						  case PinUsage.C:
						  case PinUsage.D:
						  case PinUsage.nTRST:
						  case PinUsage.nSRST:
						  case PinUsage.nENABLE:
						  case PinUsage.FPGA_TEST_RESET:
								if( !usedUsages.Contains( usedFor ) )
								{
									 usedUsages.Add( usedFor );
									 yield return new SetStepPin( usedFor );
								}
								break;
					 }
				}
		  }

		  /// <summary>
		  /// Cycles Low to High to Z to Low, and any other value goes to Low. The checked
		  /// SetPinState overload applies the change, so it can fail and return an error with the
		  /// value unchanged.
		  /// </summary>
		  public bool TogglePinState( SetStep step, int stepIndex, out string error )
		  {
				DriveValue newValue;

				if( step.Value == DriveValue.Low )
					 newValue = DriveValue.High;
				else if( step.Value == DriveValue.High )
					 newValue = DriveValue.Z;
				else
					 newValue = DriveValue.Low;

				return SetPinState( step, stepIndex, newValue, out error );
		  }

		  /// <summary>
		  /// Returns null when the step at stepIndex is not a set step or has no setting for the
		  /// pin. PIO pins are matched by name, other pins by usage.
		  /// </summary>
		  public SetStep GetSetStep( SetStepPin pin, int stepIndex )
		  {
				SequenceSet step = m_sequence.GetStep( stepIndex ) as SequenceSet;
				if( step == null )
					 return null;

				foreach( SetStep subStep in step.Steps )
				{
					 if( pin.Usage == PinUsage.PIO )
					 {
						  if( subStep.Pin.PioPinName != pin.PioPinName )
								continue;

						  return subStep;
					 }

					 // Here pin is not PIO, so a PIO setting whose usage is PIO can never match
					 // it.
					 if( pin.Usage == subStep.Pin.Usage )
						  return subStep;
				}

				return null;
		  }

		  /// <summary>
		  /// Walks back from the step before curStepNum to the nearest set step with a setting
		  /// equal to curPin. Example: curStepNum 3, step 2 without that pin, step 1 setting it
		  /// High gives High. Step 0, or a pin never set earlier, gives Low.
		  /// </summary>
		  public DriveValue GetPrevStepValue( SetStepPin curPin, int curStepNum )
		  {
				DriveValue prevValue = DriveValue.Low;
				for( int stepNum = curStepNum - 1; stepNum >= 0; --stepNum )
				{
					 ISequenceStep seqStep = m_sequence.GetStep( stepNum );
					 if( seqStep is SequenceSet )
					 {
						  SequenceSet setStep = seqStep as SequenceSet;
						  SetStep prevSetStep = setStep.Steps.FirstOrDefault( subStep => subStep.Pin.Equals( curPin ) );
						  if( prevSetStep != null )
						  {
								prevValue = prevSetStep.Value;
								break;
						  }
					 }
				}

				return prevValue;
		  }

		  /// <summary>
		  /// In every set step, the first setting for changeFrom is replaced by one for changeTo
		  /// with the same value. The replacement is appended, so it moves to the end of that
		  /// step's settings. The break leaves the loop straight after the settings are modified,
		  /// so they are not enumerated again.
		  /// </summary>
		  public void ChangePin( SetStepPin changeFrom, SetStepPin changeTo )
		  {
				IEnumerable<SequenceSet> setSteps = m_sequence.Steps.OfType<SequenceSet>();
				foreach( SequenceSet step in setSteps )
				{
					 var i = 0;
					 foreach( SetStep subStep in step.Steps )
					 {
						  if( subStep.Pin.Equals( changeFrom ) )
						  {
								var newSubStep = new SetStep( changeTo ) { Value = subStep.Value };
								step.RemoveStep( i );
								step.AddStep( newSubStep );
								break;
						  }
						  ++i;
					 }
				}
		  }

		  /// <summary>
		  /// Checks an existing step rather than a proposed edit. The changed pins must include no
		  /// external pins, or be all external and all on one board. The message names the first
		  /// external pin and the first pin that conflicts with it.
		  /// </summary>
		  public bool CheckStepSynchronised( int stepIndex, out string error )
		  {
				error = null;
				IEnumerable<SetStep> changedPins = GetChangedPinsInStep( stepIndex );
				var externalHwBoards = changedPins.Where( step => step.Pin.IsExternal ).Select( step => GetExternalPin( step ).Pin.BoardName ).ToList();
				if( externalHwBoards.Count == 0 )
					 return true;

				SetStep firstExternalPinChange = changedPins.First( s => s.Pin.IsExternal );
				if( externalHwBoards.Count != changedPins.Count() )
				{
					 SetStep firstNonExternalPinChange = changedPins.First( s => s.Pin.IsExternal == false );
					 error = string.Format( "The value of external hardware pin {0} is changed in the same step as XJLink pin {1}", firstExternalPinChange.Pin, firstNonExternalPinChange.Pin );
				}
				else if( !externalHwBoards.All( b => b == externalHwBoards[0] ) )
				{
					 string externalPinBoard = GetExternalPin( firstExternalPinChange ).Pin.BoardName;
					 // This point is reached only when every changed pin is external, so
					 // GetExternalPin returns a pin for each one.
					 SetStep hwBoard2Pin = changedPins.First( s => ( GetExternalPin( s ).Pin.BoardName != externalPinBoard ) );
					 error = string.Format( "The value of external hardware pin {0} is changed in the same step as pin {1}, which is on different hardware", firstExternalPinChange.Pin, hwBoard2Pin.Pin );
				}

				return ( error == null );
		  }

		  /// <summary>
		  /// Moves the step at which the pin takes setStep's value, where removedValue is the value
		  /// the pin had before fromStepNum. Example moving down: pin Low before step 2, step 2
		  /// sets High, toStepNum 4. Step 4 is set High with checks, then steps 2 and 3 are set
		  /// Low, so the rise happens at step 4. Only the first write at toStepNum is checked; the
		  /// loop's writes skip the rule. Equal step numbers change nothing and return false.
		  /// </summary>
		  public bool MoveSetStep( SetStep setStep, int fromStepNum, int toStepNum, out string error )
		  {
				bool changeMade = false;
				error = null;
				DriveValue addedValue = setStep.Value;
				DriveValue removedValue = GetPrevStepValue( setStep.Pin, fromStepNum );

				if( toStepNum > fromStepNum )
				{
					 //going down in the list
					 if( SetPinState( setStep.Pin, toStepNum, addedValue, /* checkSynchronisation: */ true, out error ) )
					 {
						  for( int stepNum = fromStepNum; stepNum < toStepNum; stepNum++ )
						  {
								SetPinState( setStep.Pin, stepNum, removedValue, /* checkSynchronisation: */ false, out error );
						  }
						  changeMade = true;
					 }
				}
				else if( toStepNum < fromStepNum )
				{
					 //going up in the list
					 if( SetPinState( setStep.Pin, toStepNum, removedValue, /* checkSynchronisation: */ true, out error ) )
					 {
						  for( int stepNum = toStepNum; stepNum < fromStepNum; stepNum++ )
						  {
								SetPinState( setStep.Pin, stepNum, addedValue, /* checkSynchronisation: */ false, out error );
						  }
						  changeMade = true;
					 }
				}
				if( changeMade )
				{
					 SequenceModified?.Invoke( this, EventArgs.Empty );
				}
				return changeMade;
		  }

		  /// <summary>
		  /// Returns null for a pin that is not external. External pins are looked up by their PIO
		  /// name in the controller's own m_pinmapping.ExternalPins.
		  /// </summary>
		  private ExternalHardwarePin GetExternalPin( SetStep step )
		  {
				if( step.Pin.IsExternal == false )
					 return null;

				string pinName = step.Pin.PioPinName;
				return m_pinmapping.ExternalPins[pinName];
		  }

		  /// <summary>
		  /// Uses the last matching setting in the step. If the step is not a set step, it fails
		  /// with a drag-and-drop message. If the step has no setting for the pin, it returns false
		  /// with a null error and adds nothing. With checkSynchronisation false, the value is
		  /// written directly without carrying it forward, and the method still returns false.
		  /// </summary>
		  private bool SetPinState( SetStepPin pin, int stepIndex, DriveValue value, bool checkSynchronisation, out string error )
		  {
				bool success = false;
				error = null;
				SequenceSet step = m_sequence.GetStep( stepIndex ) as SequenceSet;
				if( step == null )
				{
					 error = "Cannot drag and drop this step";
					 return false;
				}

				SetStep existingPinSetting = null;
				foreach( SetStep setStep in step.Steps )
				{
					 if( pin.Equals( setStep.Pin ) )
					 {
						  existingPinSetting = setStep;
					 }
				}
				if( existingPinSetting != null )
				{
					 if( checkSynchronisation == true )
					 {
						  if( SetPinState( existingPinSetting, stepIndex, value, out error ) )
						  {
								success = true;
						  }
					 }
					 else
					 {
						  existingPinSetting.Value = value;
						  SequenceModified?.Invoke( this, EventArgs.Empty );
					 }
				}

				return success;
		  }

		  /// <summary>
		  /// If the step already breaks the rule, the per-pin check is skipped and the edit is
		  /// applied anyway. This lets a loaded sequence that is already out of rule still be
		  /// edited, and it returns true with the synchronisation message left in error. Otherwise
		  /// CheckToggleAllowed must pass before anything is written.
		  /// </summary>
		  private bool SetPinState( SetStep step, int stepIndex, DriveValue value, out string error )
		  {
				bool success = false;

				//always check that an edit will result in a synchronised step
				if( !CheckStepSynchronised( stepIndex, out error ) )
				{
					 //already unsynchonised, so probably loading in PinMap
				}
				else
				{
					 //Perform checks before application
					 if( !CheckToggleAllowed( step, stepIndex, out error ) )
					 {
						  return success;
					 }
				}

				//set value and set every step edited value after (till the next set) to the new value
				SetDriveValue( step, stepIndex, value );
				success = true;

				SequenceModified?.Invoke( this, EventArgs.Empty );

				return success;
		  }

		  /// <summary>
		  /// Skip makes the found index relative. Example: stepIndex 2, next set step found at
		  /// relative index 1, which is absolute index 1 + 2 + 1 = 4. The value carries on to the
		  /// next set step only while that step's setting for the pin would fail
		  /// CheckToggleAllowed; a passing check ends it. First requires every such next set step
		  /// to hold a setting for the pin.
		  /// </summary>
		  private void SetDriveValue( SetStep step, int stepIndex, DriveValue value )
		  {
				step.Value = value;
				int nextSetStep = m_sequence.Skip( stepIndex + 1 ).ToList().FindIndex( s => s is SequenceSet );

				if( nextSetStep == -1 )
				{
					 return;
				}

				nextSetStep = nextSetStep + stepIndex + 1;
				SequenceSet nextSequenceStep = m_sequence.Steps[nextSetStep] as SequenceSet;

				SetStep nextSetStepCorrespondingPin = nextSequenceStep.First( s => s.Pin.Equals( step.Pin ) );

				string error;
				if( !CheckToggleAllowed( nextSetStepCorrespondingPin, nextSetStep, out error ) )
				{
					 SetDriveValue( nextSetStepCorrespondingPin, nextSetStep, value );
				}
		  }

		  private bool CheckToggleAllowed( SetStep step, int stepIndex, out string error )
		  {
				IEnumerable<SetStep> changedPins = GetChangedPinsInStep( stepIndex );
				error = null;

				if( !step.Pin.IsExternal )
				{
					 //the step we are currently looking at is not an external pin
					 if( changedPins.Any( s => s.Pin.IsExternal ) )
					 {
						  //changed pins already includes an external pin
						  error = "Step already changes the value of pin(s) on an external hardware board." + "\r\n\r\nCannot change the value of a pin on the XJLink header in the same step.";
					 }
				}
				else
				{
					 //the step we are checking is an external pin
					 if( changedPins.Any( s => !s.Pin.IsExternal ) )
					 {
						  // changed pins already contains a non-external pin
						  error = "Step already changes the value of pin(s) on the XJLink header." + "\r\n\r\nCannot change the value of a pin on an external hardware board in the same step.";
					 }
					 else // changed pins only contains external hardware pins
					 {
						  //could have multiple. Check to see that the board names are the same.
						  string externalPinBoard = GetExternalPin( step ).Pin.BoardName;
						  // This branch runs only when every changed pin is external, so each
						  // GetExternalPin call here returns a pin.
						  IEnumerable<SetStep> pinsOnOtherHw = changedPins.Where( s => GetExternalPin( s ).Pin.BoardName != externalPinBoard );

						  if( pinsOnOtherHw.Any() )
						  {
								string externalHwBoardName = GetExternalPin( pinsOnOtherHw.First() ).Pin.BoardName;
								error = "Step already changes the value of pin(s) on external hardware board \""
									 + externalHwBoardName + "\"." + "\r\n\r\nCannot change the value of a pin on external hardware board \"" + externalPinBoard + "\" in the same step.";
						  }
					 }
				}

				if( error != null )
				{
					 // The step number in the message is shown 1-based, so stepIndex 0 reads as
					 // step 1.
					 error = string.Format( "Cannot change the value of pin {0} in step {1}.\r\n\r\n {2}", step.Pin, stepIndex + 1, error );
				}

				return ( error == null );
		  }

		  /// <summary>
		  /// Returns an empty list for step 0 and for steps that are not set steps. Otherwise it
		  /// returns each setting whose value differs from GetPrevStepValue, and each of those
		  /// calls walks back through the earlier steps.
		  /// </summary>
		  private IEnumerable<SetStep> GetChangedPinsInStep( int stepIndex )
		  {
				List<SetStep> changedPins = new List<SetStep>();
				SequenceSet step = m_sequence.Steps[stepIndex] as SequenceSet;

				//can't change first step, and steps which aren't sets have no pin changes
				if( ( step != null ) && ( stepIndex != 0 ) )
				{
					 foreach( SetStep singleChange in step )
					 {
						  if( singleChange.Value != GetPrevStepValue( singleChange.Pin, stepIndex ) )
						  {
								changedPins.Add( singleChange );
						  }
					 }
				}

				return changedPins;
		  }
	 }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.PinMap.Sequences;
using MELMELIA.PinMap;
using MELMELIA.Common;
using MELMELIA.Collections;

namespace MELMELIA.Controls.PinMapping.TestReset
{
	using PinMapping = MELMELIA.PinMap.PinMapping;

    /// <summary>
    /// Base for every grid cell; Column can be reassigned by subclasses while Row is fixed at
    /// construction.
    /// </summary>
    public abstract class Cell
    {
        /// <summary>
        /// Get the column that this cell is located in
        /// </summary>
        public int Column { get; protected set; }

        /// <summary>
        /// Get the row that this cell is located in
        /// </summary>
        public int Row { get; }

        /// <summary>
        /// Constructor for the cell
        /// </summary>
        /// <param name="column">The column to set</param>
        /// <param name="row">The row to set</param>
        protected Cell(int column, int row)
        {
            Column = column;
            Row = row;
        }

        /// <summary>
        /// Get a dropdown for a particular cell that contains a settable values.
        /// </summary>
        /// <param name="currentMapping">The current pinmapping to use for retrieving pins</param>
        /// <param name="setSteps">The set steps currently in use</param>
        /// <param name="ChangePinClickHandler">Event handler for when the pin type is changed</param>
        /// <param name="RemovePinClickHandler">Event handler for when the pin is removed</param>
        public virtual ToolStripDropDownMenu GetDropDown(PinMapping currentMapping, IEnumerable<SetStepType> setSteps, EventHandler ChangePinClickHandler, EventHandler RemovePinClickHandler)
        {
            // Cells with no settable values show no dropdown; callers must handle a null result.
            return null;
        }
    }

    /// <summary>
    /// A type of StepCell that contains arbitrary ISequenceSteps
    /// </summary>
    internal class FixedOptionStepCell : StepCell
    {
        public readonly FixedOption Option;
        /// <summary>
        /// The column passed here is -1, but the StepCell base ignores it and uses stepNum + 1 as
        /// the column.
        /// </summary>
        public FixedOptionStepCell(ISequenceStep step, uint stepNum) : base(-1, stepNum)
        {
            // Set steps are refused because they are shown as PinStepCell rows instead.
            if(step is SequenceSet)
            {
                throw new ArgumentException("Invalid sequence step type for FixedOptionStepCell", nameof(stepNum));
            }
            // A null step is only rejected after the SequenceSet check; a null step makes that
            // type check false, so this is where it fails.
            if(step == null)
            {
                throw new ArgumentNullException();
            }
            // Profile steps also throw here, from GetOptionFromStep, so only the six fixed kinds
            // can build this cell.
            Option = GetOptionFromStep(step);
        }

        /// <summary>
        /// Determine if the sequence step contained within this FixedOptionStepCell matches the expected 
        /// </summary>
        /// <param name="step">The step to compare to the contained step</param>
        /// <returns>true if the steps match, false if not</returns>
        public bool Matches(ISequenceStep step)
        {
            // Matching is by step kind only, so two Sleep steps with different settings still
            // match.
            return GetOptionFromStep(step) == Option;
        }

        /// <summary>
        /// Static function to help check if an arbitrary sequence step if of the same type as a given fixed function step
        /// </summary>
        /// <param name="step">The step</param>
        private static FixedOption GetOptionFromStep(ISequenceStep step)
        {
            // Set and Profile steps throw ArgumentException because they have no FixedOption
            // value.
            return step.Switch(new Func<SequenceNamed, FixedOption>(_ => FixedOption.Sequence),
                               new Func<SequenceSet, FixedOption>(_ => throw new ArgumentException("Set step is not a valid fixed step")),
                               new Func<SequenceSleep, FixedOption>(_ => FixedOption.Sleep),
                               new Func<SequenceTmsReset, FixedOption>(_ => FixedOption.TmsReset),
                               new Func<SequenceXJEase, FixedOption>(_ => FixedOption.FunctionCall),
                               new Func<SequenceValidateSubchain, FixedOption>(_ => FixedOption.Validate),
                               new Func<SequenceSelectSubchain, FixedOption>(_ => FixedOption.SelectSubchain),
                               new Func<SequenceProfile, FixedOption>(_=>throw new ArgumentException("Profile step is not valid")));
        }
    }

    /// <summary>
    /// A type of cell that can be used to represent a pin
    /// </summary>
    class PinCell : Cell
    {
        /// <summary>
        /// The type of the pin being represented
        /// </summary>
        public SetStepType SetType;
        /// <summary>
        /// Constructor for the PinCell
        /// </summary>
        /// <param name="setType">The pin that is to be contained</param>
        /// <param name="row">The row to insert the cell at</param>
        public PinCell(SetStepType setType, int row) : base(0, row)
        {
            SetType = setType;
        }

        /// <summary>
        /// Get a dropdown for this cell.
        /// </summary>
        /// <param name="currentMapping">The current pinmapping to use for retrieving pins</param>
        /// <param name="setTypes">The set steps currently in use</param>
        /// <param name="ChangePinClickHandler">Event handler for when the pin type is changed</param>
        /// <param name="RemovePinClickHandler">Event handler for when the pin is removed</param>
        public override ToolStripDropDownMenu GetDropDown(PinMapping currentMapping, IEnumerable<SetStepType> setTypes, EventHandler ChangePinClickHandler, EventHandler RemovePinClickHandler)
        {
            //Create the dropdown menu
            ToolStripDropDownMenu mnu_Pins = new ToolStripDropDownMenu();
            //Iterate over all of the available set types and attach handlers to each of them
            var pinMenus = (from setType in setTypes
                           where setType != SetType
                           select new ToolStripMenuItem()
                           {
                               // The menu text uses the set type's ToString, and the Tag carries
                               // the new type for ChangePinClickHandler to read.
                               Text = "Change to " + setType,
                               Tag = setType
                           }).ToArray();
            // The separator is only added when there is at least one other type, so a lone pin
            // gets just the Remove item.
            if(pinMenus.Count() != 0)
            {
                mnu_Pins.Items.AddRange(pinMenus.ToArray());
                pinMenus.ForEach(i => i.Click += ChangePinClickHandler);
                mnu_Pins.Items.Add(new ToolStripSeparator());
            }
            //Create the remove pin item
            ToolStripMenuItem mnu_Removepin = new ToolStripMenuItem()
            {
                Text = "Remove",
                Tag = SetType
            };
            // The Tag holds the current type, so RemovePinClickHandler can tell which pin to
            // remove.
            mnu_Removepin.Click += RemovePinClickHandler;
            mnu_Pins.Items.Add(mnu_Removepin);
            return mnu_Pins;
        }
        /// <summary>
        /// Retrieve the text that is to be used for any tooltips of this cell
        /// </summary>
        /// <param name="pinMapping">The PinMapping to use for retrieving the appropriate pin</param>
        public string GetToolTipText(PinMapping pinMapping)
        {
            // Only external pins have a tooltip; for any other type the result is null.
            if(SetType.IsExternal)
            {
                string pinType = SetType.ToString();
                // External pins are looked up by the set type's string name, so that name must be
                // a key in ExternalPins.
                return pinMapping.ExternalPins[pinType].Pin.ToString(true);
            }
            return null;
        }
    }

    /// <summary>
    /// Type used to represent the previous, current drive values and set type of a given pin
    /// </summary>
    class PinState
    {
        public DriveValue PrevDriveValue;
        public DriveValue CurDriveValue;
        public readonly SetStepType SetType;
        /// <summary>
        /// Previous and current drive values start equal, so a new pin state shows no change.
        /// </summary>
        public PinState(SetStepType setType, DriveValue curStrength)
        {
            SetType = setType;
            PrevDriveValue = curStrength;
            CurDriveValue = curStrength;
        }
    }

    /// <summary>
    /// A type of StepCell that contains a set type
    /// </summary>
    class PinStepCell : StepCell
    {
        /// <summary>
        /// The settype 
        /// </summary>
        public SetStepType SetType { get; }

        /// <summary>
        /// Constructor for the PinStepCell
        /// </summary>
        /// <param name="setType">The SetStepType to insert</param>
        /// <param name="row">The row that this cell will sit in</param>
        /// <param name="stepNum">The step index that this cell will be responsible for</param>
        public PinStepCell(SetStepType setType, int row, uint stepNum) : base(row, stepNum) 
        {
            SetType = setType;
        }
    }

    /// <summary>
    /// Abstract class to represent all cells that are associated with a particular step.
    /// </summary>
    abstract class StepCell : Cell
    {
        //Represents the step that this object is associated with
        private uint m_stepIndex;

        /// <summary>
        /// Constructor for the cell
        /// </summary>
        /// <param name="row">The row of the cell</param>
        /// <param name="stepIndex">The step index that the cell is associated with</param>
        public StepCell(int row, uint stepIndex) : base(0, row) 
        {
            // Setting StepIndex also sets Column, so the column always follows the step index.
            StepIndex = stepIndex;
        }

        public uint StepIndex
        {
            get { return m_stepIndex; }
            set
            {
                m_stepIndex = value;
                // Column 0 is kept for the pin cells, so step n sits in column n + 1, e.g. step 0
                // is in column 1 and step 3 in column 4.
                Column = (int)value + 1;
            }
        }
    }
}

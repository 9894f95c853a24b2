/*
 * Manages the constant pins held on the project's boards. It lists them as descriptors, builds a
 * sortable grid model, and adds, edits and removes pins by resolving each descriptor's board name
 * to a board. Every change ends in OnConstantPinsChanged, which raises ConstantPinsChanged with
 * ConstantPinEdit pairs: a null before value means added and a null after value means removed.
 * Descriptors with an empty or unknown board name are skipped without an error. Errors returned by
 * a board while adding are gathered and raised through ShowErrors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevAge.Drawing;
using SourceGrid;
using AutoSizeMode = SourceGrid.AutoSizeMode;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.GridModel;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.InstancePerLifetimeScope)]
    public class ConstantPinController : IConstantPinController
    {
        public event EventHandler<ConstantPinsChangedEventArgs> ConstantPinsChanged;
        public event EventHandler<ErrorMessageEventArgs> ShowErrors;

        private readonly IQueryPinController m_queryPin;
        private readonly IQueryNetController m_queryNet;
        private readonly IProject m_proj;
        private readonly IQueryDeviceController m_queryDevice;

        public ConstantPinController(IProject proj, IQueryPinController queryPin,
            IQueryNetController queryNet, IQueryDeviceController queryDevice)
        {
            m_proj = proj;
            m_queryPin = queryPin;
            m_queryNet = queryNet;
            m_queryDevice = queryDevice;
        }

        /// <summary>
        /// Flattens every board's ConstantPins into descriptors in board order. The result is a new
        /// list, so callers such as ClearConstantPins can shrink it without touching the boards'
        /// own collections.
        /// </summary>
        public List<ConstantPinDescriptor> GetConstantPinDescriptors()
        {
            var query = m_proj.Boards.SelectMany(brd => brd.ConstantPins,
                (brd, cp) => new ConstantPinDescriptor(cp.PinReference.ToDescriptor(), cp.State, cp.Note, cp.Enabled));

            return query.ToList();
        }

        public ModelGridModel GetModel(IComparer<string> ordering = null)
        {
            var rows = new List<IEnumerable<IGridCell>>();

            rows.Add(new IGridCell[]
            {
                new GridCellColumnHeader
                {
                    Text = "Enabled",
                    AutomaticSortEnabled = true
                },
                new GridCellColumnHeader
                {
                    Text = "Pin",
                    AutomaticSortEnabled = true
                },
                new GridCellColumnHeader
                {
                    Text = "Value",
                    AutomaticSortEnabled = true
                },
                new GridCellColumnHeader
                {
                    Text = "Net",
                    AutomaticSortEnabled = true
                },
                new GridCellColumnHeader
                {
                    Text = "Note",
                    AutomaticSortEnabled = true
                }
            });

            var rowDatas = GetConstantPinDescriptors();
            var vals = new List<TypedControlItem<DriveValue>>();
            // Shared option list for every Value combo. A row's SelectedIndex is the position of
            // its state here, and FindIndex gives -1 for a state that is not among these three.
            vals.Add(new TypedControlItem<DriveValue>(EnumStringAttribute.ToString(DriveValue.ZERO_1), DriveValue.ZERO_1));
            vals.Add(new TypedControlItem<DriveValue>(EnumStringAttribute.ToString(DriveValue.ZERO), DriveValue.ZERO));
            vals.Add(new TypedControlItem<DriveValue>(EnumStringAttribute.ToString(DriveValue.ONE), DriveValue.ONE));

            // Rows are sorted on the pin's display name with the caller's comparer, or with
            // PinComparer.Instance when none is given.
            foreach (var cp in rowDatas.OrderBy(x => m_queryPin.DisplayName(x.Pin), ordering ?? PinComparer.Instance))
            {
                bool exists = m_queryPin.PinExistsInCircuit(cp.Pin);

                string netName;
                Color textColour;
                bool isBold;

                // A pin no longer found in the circuit has no net to look up. Its net cell is
                // therefore blank, and its text cells are drawn red and bold.
                if (exists)
                {
                    netName = m_queryNet.DisplayName(m_queryPin.GetNet(cp.Pin));
                    textColour = System.Drawing.Color.Black;
                    isBold = false;
                }
                else
                {
                    netName = string.Empty;
                    textColour = System.Drawing.Color.Red;
                    isBold = true;
                }

                rows.Add(new IGridCell[]
                {
                    new GridCellCheckBox
                    {
                        // The checkbox cell carries the row's descriptor in Tag.
                        Checked = cp.Enabled,
                        Tag = cp,
                        CheckBoxAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter
                    },
                    new GridCellTextBox
                    {
                        Text = m_queryPin.DisplayName(cp.Pin),
                        ForeColor = textColour,
                        Bold = isBold,
                        EditableMode = EditableMode.None
                    },
                    new GridCellComboBox<TypedControlItem<DriveValue>>(vals)
                    {
                        SelectedIndex = vals.FindIndex(d => d.Tag == cp.State)
                    },
                    new GridCellTextBox
                    {
                        Text = netName,
                        ForeColor = textColour,
                        Bold = isBold,
                        EditableMode = EditableMode.None
                    },
                    new GridCellTextBox
                    {
                        Text = cp.Note,
                        ForeColor = textColour,
                        Bold = isBold,
                        EditableMode =  EditableMode.F2Key,
                        MultiLine = true
                    }
                });
            }

            var model = new ModelGridModel(rows);

            // All columns but the last auto-size. With the five header columns above, indices 0 to
            // 3 auto-size and the Note column keeps the default mode.
            for (int i = 0; i < (model.Columns.Count - 1); i++)
            {
                model.Columns[i].AutoSizeMode = AutoSizeMode.EnableAutoSize;
            }
            model.Columns[model.Columns.Count - 1].AutoSizeMode = AutoSizeMode.Default;
            return model;
        }

        public void AddConstantPins(List<ConstantPinDescriptor> descriptors)
        {
            var successfulDescriptors = new List<ConstantPinDescriptor>();
            // Stays null until the first board error, which ErrorList.Add creates through the ref.
            // The null-conditional check below then reads null > 0 as false.
            List<Error> errorList = null;

            foreach (var constPinDescriptor in descriptors)
            {
                // Check validity
                string boardName = constPinDescriptor.Pin.Device.BoardName;
                // A descriptor with an empty board name, or one not found in m_proj.Boards, is
                // dropped with no error entry and no event.
                if (!string.IsNullOrEmpty(boardName) && m_proj.Boards.TryGetValue(boardName, out var board))
                {
                    ConstantPinRef constPinRef = new ConstantPinRef(new DeviceRef(constPinDescriptor.Pin.Device),
                        constPinDescriptor.Pin.PinKey);
                    var constPin = new ConstantPin(constPinRef, constPinDescriptor.State, constPinDescriptor.Enabled)
                    {
                        Note = constPinDescriptor.Note ?? ""
                    };

                    var error = board.AddConstantPin(constPin);
                    if (error == null)
                    {
                        successfulDescriptors.Add(constPinDescriptor);
                    }
                    else
                    {
                        ErrorList.Add(ref errorList, error);
                    }
                }
            }

            // Errors are raised before ConstantPinsChanged, and pins that did succeed are still
            // reported. A partly failed batch therefore produces both events.
            if (errorList?.Count > 0)
            {
                ShowErrors?.Invoke(this, new ErrorMessageEventArgs("Constant Pins", "Failed to set pin(s) as constant due to the following errors:",
                    errorList.ToArray()));
            }

            if (successfulDescriptors.Count != 0)
            {
                OnConstantPinsAdded(successfulDescriptors);
            }
        }

        public void EditConstantPin(ConstantPinDescriptor constPinDescriptor, DriveValue newState, string newNote,
            bool newEnabled, bool refreshScreen)
        {
            // Captured before the board edit and handed to OnConstantPinEdited. The edit itself
            // takes constPinDescriptor as its before value.
            var oldState = constPinDescriptor.State;
            var oldEnabled = constPinDescriptor.Enabled;

            // Returns without editing or raising an event; an unknown board name below likewise
            // raises nothing.
            if (string.IsNullOrEmpty(constPinDescriptor.Pin.Device.BoardName))
            {
                return;
            }

            if (m_proj.Boards.TryGetValue(constPinDescriptor.Pin.Device.BoardName, out var board))
            {
                board.EditConstantPin(constPinDescriptor.Pin.ToPinRef(), newState, newEnabled, newNote);

                OnConstantPinEdited(constPinDescriptor, oldState, newState, newNote, oldEnabled, newEnabled, refreshScreen);
            }
        }

        public virtual void EditConstantPins(List<ConstantPinDescriptor> oldConstPinDescriptors,
            List<ConstantPinDescriptor> newConstPinDescriptors)
        {
            // Old and new lists are paired by index, so both must have the same non-empty length;
            // otherwise nothing is edited and no event is raised.
            if (oldConstPinDescriptors.Count != 0 && oldConstPinDescriptors.Count == newConstPinDescriptors.Count)
            {
                int i = 0;
                foreach (var cp in oldConstPinDescriptors)
                {
                    // Each single edit passes refreshScreen false, raising a non-repopulating
                    // event per pin. With three pairs, that is three such events followed by one
                    // repopulating event below that carries all three edits.
                    EditConstantPin(cp, newConstPinDescriptors[i].State, 
                        newConstPinDescriptors[i].Note, newConstPinDescriptors[i].Enabled, false);
                    ++i;
                }

                // Zip is lazy, but the event args copy it into a list when they are built. Pairs
                // are reported even for pins whose board lookup failed.
                var edits = oldConstPinDescriptors.Zip(newConstPinDescriptors, (before, after) =>
                    new ConstantPinEdit(before, after));
                
                this.OnConstantPinsChanged(true, edits);
            }
        }

        public void RemoveConstantPins(List<ConstantPinDescriptor> constantPinDescriptors)
        {
            // The caller's list is edited in place. Descriptors with no board name or an unknown
            // board are removed, and i is stepped back so the element shifted into slot i is
            // checked next. For [A without board, B], A is removed and i goes to -1; the loop then
            // raises it to 0 and B is processed.
            for (int i = 0; i < constantPinDescriptors.Count; i++)
            {
                var constPinDescriptor = constantPinDescriptors[i];

                if (string.IsNullOrEmpty(constPinDescriptor.Pin.Device.BoardName))
                {
                    constantPinDescriptors.RemoveAt(i);
                    --i;
                }
                else
                {
                    if (m_proj.Boards.TryGetValue(constPinDescriptor.Pin.Device.BoardName, out var board))
                    {
                        board.RemoveConstantPin(constPinDescriptor.Pin.ToPinRef());
                    }
                    else
                    {
                        constantPinDescriptors.RemoveAt(i);
                        --i;
                    }
                }
            }

            // After the loop, the list holds only descriptors passed to RemoveConstantPin, and the
            // event is raised only if any remain.
            if (constantPinDescriptors.Count > 0)
            {
                this.OnConstantPinsRemoved(constantPinDescriptors);
            }
        }

        public void RefreshConstantPins()
        {
            // An empty edit set with repopulate true asks listeners to redraw without reporting
            // any pin change.
            this.OnConstantPinsChanged(true, Enumerable.Empty<ConstantPinEdit>());
        }

        public void ClearConstantPins()
        {
            // Removes every constant pin on every board through RemoveConstantPins, so a single
            // event lists all of them.
            List<ConstantPinDescriptor> constantPinDescriptors = GetConstantPinDescriptors();

            RemoveConstantPins(constantPinDescriptors);
        }

        public void AddConstantDevice(DeviceDescriptor deviceDescriptor, DriveValue driveValue, string note, bool enabled)
        {
            var pins = m_queryDevice.GetPinsOnDevice(deviceDescriptor);
            // Every pin of the device gets the same value, note and enabled flag. AddConstantPins
            // then handles board errors and the change event as it does for single pins.
            var descs = pins.Select(p => new ConstantPinDescriptor(p, driveValue, note, enabled));
            AddConstantPins(descs.ToList());
        }


        #region protected virtual methods

        /// <summary>
        /// The single place where ConstantPinsChanged is raised; the overridable On methods below
        /// all call it.
        /// </summary>
        private void OnConstantPinsChanged(bool repopulateScreen, IEnumerable<ConstantPinEdit> edits)
        {
            ConstantPinsChanged?.Invoke(this, new ConstantPinsChangedEventArgs(repopulateScreen, edits));
        }

        protected virtual void OnConstantPinsAdded(List<ConstantPinDescriptor> descs)
        {
            // Additions are edits with a null before value.
            OnConstantPinsChanged(true, descs.Select(d => new ConstantPinEdit(null, d)));
        }

        protected virtual void OnConstantPinEdited(ConstantPinDescriptor constPinDescriptor, DriveValue oldState,
            DriveValue newState, string newNote, bool oldEnabled, bool newEnabled, bool refreshScreen)
        {
            // The after descriptor keeps the original pin with the new state, note and enabled
            // flag. The refreshScreen value becomes RepopulateRequired.
            var edit = new ConstantPinEdit(constPinDescriptor, 
                new ConstantPinDescriptor(constPinDescriptor.Pin, newState, newNote, newEnabled));
            OnConstantPinsChanged(refreshScreen, edit.Singleton());
        }

        protected virtual void OnConstantPinsRemoved(List<ConstantPinDescriptor> descs)
        {
            // Removals are edits with a null after value.
            OnConstantPinsChanged(true, descs.Select(d => new ConstantPinEdit(d, null)));
        }

        #endregion
    }
}

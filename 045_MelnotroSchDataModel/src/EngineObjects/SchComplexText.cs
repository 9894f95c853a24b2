/*
 * Text label backed by a complex-text data object that adds auto-position, hidden and two-axis
 * anchor flags. New labels get "*" as placeholder text, and the identifier string treats that
 * placeholder as no name. Rotating and mirroring first let the base label move, then remap the
 * anchors so the text keeps its placement relative to the turned geometry. Copying display
 * attributes also carries the hidden flag when the target is another complex text.
 */
using System;
using Autofac;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchComplexText : SchLabel, Rt_Schematic.ISch_ComplexText, SCHInterfaces.IComplexText
    {
        private SchDataComplexText DataObject { get; }

        protected SchComplexText(SchDataComplexText dataObject) : base(dataObject)
        {
            DataObject = dataObject ?? base.DataObject as SchDataComplexText;
        }

        public static SchComplexText Create(SchDataComplexText dataObject)
        {
            return new SchComplexText(dataObject);
        }

        public void SetState_Autoposition(bool autoposition)
        {
            this.DataObject.SetAutoPosition(autoposition);
        }

        public void SetState_IsHidden(bool isHidden)
        {
            this.DataObject.SetIsHidden(isHidden);
        }

        public void SetState_TextHorzAnchor(Rt_Schematic.TTextHorzAnchor anchor)
        {
            this.DataObject.SetTextHorzAnchor(anchor);
        }

        public void SetState_TextVertAnchor(Rt_Schematic.TTextVertAnchor anchor)
        {
            this.DataObject.SetTextVertAnchor(anchor);
        }

        public bool GetState_Autoposition()
        {
            return this.DataObject.GetAutoPosition();
        }

        public bool GetState_IsHidden()
        {
            return this.DataObject.GetIsHidden();
        }

        public Rt_Schematic.TTextHorzAnchor GetState_TextHorzAnchor()
        {
            return this.DataObject.GetTextHorzAnchor();
        }

        public Rt_Schematic.TTextVertAnchor GetState_TextVertAnchor()
        {
            return this.DataObject.GetTextVertAnchor();
        }

        protected override bool CanHyperlink()
        {
            // Hyperlinks are turned off for every complex text.
            return false;
        }

        public override void SetState_Default(Rt_Schematic.TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);
            // Only objects not built from a data object get the "*" placeholder, and it overwrites
            // any text the base defaults set. Loaded text is kept.
            if (byDataObject == false)
            {
                this.SetState_Text("*");
            }
        }

        /// <summary>
        /// Get state string of the label.
        /// </summary>
        /// <returns>State string of the label</returns>
        public override string GetState_IdentifierString()
        {
            var text = this.GetState_Text();
            // The "*" placeholder counts as unnamed, so a fresh label contributes nothing to
            // identifiers.
            if (string.IsNullOrEmpty(text) || text.Equals("*"))
            {
                return string.Empty;
            }

            // A missing container yields null here, which takes the no-owner branch below.
            var owner = this.GetState_Container()?.GetState_Text();
            if (string.IsNullOrEmpty(owner) || owner.Equals("*"))
            {
                return text + " ";
            }

            // For text "R1" in a container whose text is "U3", the result is "R1 (U3) ". The
            // trailing space lets callers concatenate identifiers.
            return text + " (" + owner + ") ";
        }

        public override void CopyTo_DisplayAttributes(SCHInterfaces.ILabel l)
        {
            base.CopyTo_DisplayAttributes(l);
            // The hidden flag is copied only when the target is also a complex text; other labels
            // get just the base attributes.
            if (l is SCHInterfaces.IComplexText complexText)
            {
                complexText.SetState_IsHidden(this.GetState_IsHidden());
            }
        }

        public override void RotateBy90(rt_basic.TLocation centerLocation, Rt_Schematic.TRotationBy90 rotateBy)
        {
            base.RotateBy90(centerLocation, rotateBy);
            // Both anchors are read before any write, so each switch maps from the original values
            // rather than from one just changed.
            var horzAnchor = DataObject.GetTextHorzAnchor();
            var vertAnchor = DataObject.GetTextVertAnchor();
            switch (rotateBy)
            {
                // A quarter turn swaps the axes. Left and center stay the same, while vertical
                // full-justify becomes horizontal bottom and horizontal bottom becomes vertical
                // right. For example, horz right with vert full-justify becomes horz bottom with
                // vert full-justify.
                case Rt_Schematic.TRotationBy90.eRotate90DegreesCounterClockwise:
                    switch (vertAnchor)
                    {
                        case Rt_Schematic.TTextVertAnchor.eLeftAnchor:
                            DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eLeftAnchor);
                            break;
                        case Rt_Schematic.TTextVertAnchor.eCenterAnchor:
                            DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eCenterAnchor);
                            break;
                        case Rt_Schematic.TTextVertAnchor.eRightAnchor:
                            DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eRightAnchor);
                            break;
                        case Rt_Schematic.TTextVertAnchor.eFullJustify:
                            DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eBottomAnchor);
                            break;
                    }
                    // Horizontal right maps to vertical full-justify here, which the clockwise
                    // case does not do.
                    switch (horzAnchor)
                    {
                        case Rt_Schematic.TTextHorzAnchor.eLeftAnchor:
                            DataObject.SetTextVertAnchor(Rt_Schematic.TTextVertAnchor.eLeftAnchor);
                            break;
                        case Rt_Schematic.TTextHorzAnchor.eCenterAnchor:
                            DataObject.SetTextVertAnchor(Rt_Schematic.TTextVertAnchor.eCenterAnchor);
                            break;
                        case Rt_Schematic.TTextHorzAnchor.eRightAnchor:
                            DataObject.SetTextVertAnchor(Rt_Schematic.TTextVertAnchor.eFullJustify);
                            break;
                        case Rt_Schematic.TTextHorzAnchor.eBottomAnchor:
                            DataObject.SetTextVertAnchor(Rt_Schematic.TTextVertAnchor.eRightAnchor);
                            break;
                    }
                    break;
                // A half turn keeps both axes and only swaps the far-side values: vertical right
                // with full-justify, and horizontal right with bottom. Left and center anchors are
                // untouched.
                case Rt_Schematic.TRotationBy90.eRotateBy180Degrees:
                    switch (vertAnchor)
                    {
                        case Rt_Schematic.TTextVertAnchor.eRightAnchor:
                            DataObject.SetTextVertAnchor(Rt_Schematic.TTextVertAnchor.eFullJustify);
                            break;
                        case Rt_Schematic.TTextVertAnchor.eFullJustify:
                            DataObject.SetTextVertAnchor(Rt_Schematic.TTextVertAnchor.eRightAnchor);
                            break;
                    }
                    switch (horzAnchor)
                    {
                        case Rt_Schematic.TTextHorzAnchor.eRightAnchor:
                            DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eBottomAnchor);
                            break;
                        case Rt_Schematic.TTextHorzAnchor.eBottomAnchor:
                            DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eRightAnchor);
                            break;
                    }
                    break;
                // Clockwise is the reverse of the counter-clockwise mapping. Vertical right
                // becomes horizontal bottom and full-justify becomes horizontal right, while
                // horizontal right stays right and bottom becomes full-justify. For example, horz
                // bottom with vert right becomes horz bottom with vert full-justify.
                case Rt_Schematic.TRotationBy90.eRotate90DegreesClockwise:
                    switch (vertAnchor)
                    {
                        case Rt_Schematic.TTextVertAnchor.eLeftAnchor:
                            DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eLeftAnchor);
                            break;
                        case Rt_Schematic.TTextVertAnchor.eCenterAnchor:
                            DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eCenterAnchor);
                            break;
                        case Rt_Schematic.TTextVertAnchor.eRightAnchor:
                            DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eBottomAnchor);
                            break;
                        case Rt_Schematic.TTextVertAnchor.eFullJustify:
                            DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eRightAnchor);
                            break;
                    }
                    switch (horzAnchor)
                    {
                        case Rt_Schematic.TTextHorzAnchor.eLeftAnchor:
                            DataObject.SetTextVertAnchor(Rt_Schematic.TTextVertAnchor.eLeftAnchor);
                            break;
                        case Rt_Schematic.TTextHorzAnchor.eCenterAnchor:
                            DataObject.SetTextVertAnchor(Rt_Schematic.TTextVertAnchor.eCenterAnchor);
                            break;
                        case Rt_Schematic.TTextHorzAnchor.eRightAnchor:
                            DataObject.SetTextVertAnchor(Rt_Schematic.TTextVertAnchor.eRightAnchor);
                            break;
                        case Rt_Schematic.TTextHorzAnchor.eBottomAnchor:
                            DataObject.SetTextVertAnchor(Rt_Schematic.TTextVertAnchor.eFullJustify);
                            break;
                    }
                    // Any rotation value not listed leaves both anchors as they were. Any anchor
                    // value not listed in a switch leaves that axis unchanged.
                    break;
            }
        }

        public override void Mirror(rt_basic.TLocation axisLocation)
        {
            base.Mirror(axisLocation);
            // Mirroring only swaps horizontal right with bottom; left, center and the vertical
            // anchor stay as they are.
            if (DataObject.GetTextHorzAnchor() == Rt_Schematic.TTextHorzAnchor.eRightAnchor)
            {
                this.DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eBottomAnchor);
            }
            else if (DataObject.GetTextHorzAnchor() == Rt_Schematic.TTextHorzAnchor.eBottomAnchor)
            {
                this.DataObject.SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor.eRightAnchor);
            }
        }
    }
}

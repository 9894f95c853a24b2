/*
 * Swaps two pins' external net names and records a pin net-name conflict for each. SwapPins
 * exchanges the names through a lazily created PinEditor that shares this editor's property
 * service and is handed its AddCommand. If both pins resolve to a net, it then stores a
 * ConflictPinNetName for each pin in the pin's document under "Conflicts", with the other pin as
 * the related object. Any existing conflict for a pin is removed first. If that conflict was still
 * valid and unresolved, its OldValue carries over into the new conflict.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.Eco.ConflictManage
{
    internal class ConflictManager : BaseLogicalObjectEditor
    {
        private PinEditor pinEditor;

        internal ConflictManager(IPropertyCommandService propertyCommandService,
                                 Action<ICommand> commandOutputer = null)
            : base(propertyCommandService, commandOutputer)
        {
        }

        /// <summary>
        /// Created on first use and then cached; it receives this editor's property service and
        /// AddCommand.
        /// </summary>
        private PinEditor PinEditor => pinEditor ?? (pinEditor = new PinEditor(PropertyCommandService, AddCommand));

        /// <summary>
        /// The recorded old value starts as the pin's ExternalNetName read at call time. A valid,
        /// unresolved existing conflict replaces it with that conflict's OldValue. If the resulting
        /// value equals newNetName, the old conflict is dropped and no new one is added.
        /// </summary>
        private void AddExternalNetNameConflict(Pin pin,
                                                string newNetName,
                                                params BaseLogicalObject[] relatedObjects)
        {
            var document = pin.Document;
            // The direct cast assumes that any conflict found for a pin is a ConflictPinNetName; a
            // conflict of another type would throw here.
            var existsConflict = (ConflictPinNetName)document.FindConflictByObject(pin);
            var originalExternalNetName = pin.ExternalNetName;
            if (existsConflict != null)
            {
                // The existing conflict is removed whether or not it is still valid, so this
                // method leaves at most one net-name conflict per pin.
                RemoveItem<ConflictBase>(document, existsConflict, "Conflicts");
                if (existsConflict.IsValid && !existsConflict.IsResolved)
                {
                    originalExternalNetName = existsConflict.OldValue;
                }

                if (string.Equals(originalExternalNetName, newNetName)) return;
            }

            var netNameConflict = new ConflictPinNetName(document.GenObjectId())
            {
                Obj = pin,
                OldValue = originalExternalNetName
            };

            netNameConflict.AddRelatedObjects(relatedObjects);

            AddItem<ConflictBase>(document, netNameConflict, "Conflicts");
        }

        internal void SwapPins(Pin pin1, Pin pin2)
        {
            var oldNetName1 = pin1.ExternalNetName;
            var oldNetName2 = pin2.ExternalNetName;
            // Equal names, including two nulls under string.Equals, make the swap a no-op with no
            // conflict recorded.
            if (string.Equals(oldNetName1, oldNetName2)) return;

            PinEditor.SetExternalNetName(pin1, oldNetName2);
            PinEditor.SetExternalNetName(pin2, oldNetName1);

            // The names are swapped in every case, but conflicts are recorded only when both pins
            // have a net. Because each conflict lists the other pin as related, removing that pin
            // from its document makes the conflict invalid.
            if (PinHelper.GetNet(pin1) != null && PinHelper.GetNet(pin2) != null)
            {
                AddExternalNetNameConflict(pin1, oldNetName2, pin2);
                AddExternalNetNameConflict(pin2, oldNetName1, pin1);
            }
        }
    }
}

/*
 * Records that a functionally tested device was removed, identified by a device descriptor. Its
 * board name can be changed later with RenameBoard.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses.Variants
{
    public class FunctionallyTestedRemovedVariation : Variation
    {
        public FunctionallyTestedRemovedVariation(DeviceDescriptor device)
        {
            Device = device ?? throw new System.ArgumentNullException(nameof(device));
        }

        public DeviceDescriptor Device { get; }

        public override string BoardName => Device.BoardName;

        public override string ElementKey => BoardName + "." + Device.Reference;

        public override MELMELIA.Errors.Error CreateMissingRootElementError()
        {
            return new MELMELIA.Errors.Error($"Categorised device with reference '{Device.Reference}' was not found on board '{BoardName}'. Failed to apply variation.");
        }

        public override bool DeepEquals(Variation other)
        {
            // Equality depends only on the descriptor's Equals; the type test also rejects null.
            return other is FunctionallyTestedRemovedVariation v && Device.Equals(v.Device);
        }

        /// <summary>
        /// Renaming changes BoardName and so ElementKey, which means a key computed before the
        /// rename no longer matches this variation.
        /// </summary>
        public void RenameBoard(string oldName, string newName)
        {
            if (Device.BoardName == oldName)
            {
                Device.BoardName = newName;
            }
        }
    }
}

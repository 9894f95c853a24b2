/*
 * Gives the compiler two preamble helpers and a project-backed variant query. The preamble
 * extensions test whether a preamble's code holds any non-whitespace character, and record a
 * compatibility entry for a builtin function with a description chosen by fallback. QueryVariant
 * answers device questions by looking up a JTAG device by board name and reference. For most
 * questions it looks in the root variant's board data. For the BSDL question it scans all variants
 * and compares BSDL file lists.
 */
using System;
using System.CodeDom;
using System.Linq;
using System.Linq.Expressions;

using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Variants;
using MELMELIA.Common;
using MELMELIA.Hardware;
using MELMELIA.XJEase.Symbols;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.API;
using MELMELIA.ConnectionTest;
using MELMELIA.Preamble;

namespace MELMELIA.XJEase.Compilation
{
    internal static class PreambleBaseExtensions
    {
        public static bool HasCode(this PreambleBase preamble)
        {
            // Empty code counts as no code: All returns true on an empty sequence, so the result
            // is false.
            return !preamble.Code.All(c => Char.IsWhiteSpace(c));
        }

        public static void AddBuiltinFunctionCompat(this PreambleBase preamble, BuiltinFunctionSymbol builtin, string displayFilename)
        {
            // The description falls back in order: the builtin's own CompatDescription, then the
            // compat version's explicit description, then a generated English sentence naming the
            // function.
            var description = builtin.CompatDescription ??
                (builtin.CompatVersion.HasExplicitDescription ?
                    builtin.CompatVersion.Description :
                    // Not localised apparently.
                    $"XJEase code uses the '{builtin.Name}' function");

            // The display filename is passed as a one-element array of files.
            preamble.AddXJEaseCompatVersion(builtin.CompatVersion.ToInfo(description, new[] { displayFilename }));
        }
    }

    internal class QueryVariant : IQueryVariant
    {
        private readonly Project m_project;

        public QueryVariant(Project project)
        {
            m_project = project;
        }

        public bool IsJtagInOtherVariant(DeviceDescriptor device)
        {
            // The lookup is in the root variant only, and any matching device there gives true.
            var jtagDeviceInRoot = FindJtagInRoot(device);
            return jtagDeviceInRoot != null;
        }

        public bool IsCoreInOtherVariant(DeviceDescriptor device, string coreName)
        {
            var jtagDeviceInRoot = FindJtagInRoot(device);
            if (jtagDeviceInRoot == null)
            {
                return false;
            }

            var allCoreNames = from c in jtagDeviceInRoot.Cores
                               select c.Name;

            // Core names are matched with exact, case-sensitive string equality.
            return allCoreNames.Contains(coreName);
        }

        public bool DoesJtagDeviceHaveBsdlVariants(DeviceDescriptor device)
        {
            if (device == null)
            {
                return false;
            }

            m_project.Boards.TryGetValue(device.BoardName, out var board);
            // The root device is read from the project's board list, not from the root variant's
            // board data.
            var rootDevice = board.JtagDevices[device.Reference];

            // Only the first variant that has data for the board and lists this device decides the
            // result. It is true when there is no root device, or when the BSDL file lists differ
            // in content or order.
            foreach (var variant in m_project.Variants)
            {
                if (variant.BoardData.TryGetValue(device.BoardName, out var boardData))
                {
                    var found = boardData.Variations.JtagDeviceVariations.
                        FirstOrDefault(d => d.Device.Reference == device.Reference);

                    if (found != null)
                    {
                        return rootDevice == null || !rootDevice.AllBsdlFiles.SequenceEqual(found.Device.AllBsdlFiles);
                    }
                }
            }

            return false;
        }

        private JtagDeviceBase FindJtagInRoot(DeviceDescriptor device)
        {
            if (device == null)
            {
                return null;
            }

            // The root variant is found by name. If it is missing or has no data for the board,
            // null is returned.
            var root = m_project.Variants.FirstOrDefault(v => v.Name == Variant.RootVariantName);
            if (root?.BoardData.TryGetValue(device.BoardName, out var boardData) == true)
            {
                return boardData.Variations.JtagDeviceVariations.FirstOrDefault(d => d.Device.Reference == device.Reference)?.Device;
            }
            else
            {
                return null;
            }
        }
    }
}

/*
 * Decides whether a variation can be applied to a root-project device. It returns an Error
 * explaining why not, returns null when the variation is acceptable, and throws ArgumentException
 * on a reference mismatch or an unsupported variation type. The validator is generic over the root
 * type: every question about the root goes through an IQueryRootAdapter, and variant BSDL parsing
 * goes through an injected delegate, with CoreBsdlParser as one implementation. Device variations
 * go through a reference check, a missing-categorisation check and a JTAG-status comparison. When
 * both sides are JTAG, the multicore status, TDI/TDO pins and core names are also compared with
 * the root's chains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Bsdl;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;



namespace MELMELIA.ProjectClasses.Variants.Validation
{
    static class CoreBsdlParser
    {
        /// <summary>
        /// Parses the BSDL file named by the core into a throwaway component. It returns that
        /// component's BSDL info and the first reported error, or null when no error was reported.
        /// </summary>
        public static (ComponentBsdlInfo, Error) ParseBsdlInfo(JtagCore core)
        {
            var io_root = core.Filename.IoContext;
            // An invalid path returns ComponentBsdlInfo.Null with an error and does no parsing.
            if (!PathUtils.IsPathValid(core.Filename.ProjectFileName))
            {
                return (ComponentBsdlInfo.Null, new Error($"{core.Filename.ProjectFileName}: The filename is not valid"));
            }
            // The project file name is resolved to a full path and then made relative to the IO
            // context that the parser reads from.
            var full_path = core.Filename.IoContext.Root.GetFullPath(core.Filename.ProjectFileName);
            var relative_path = io_root.Relativise(full_path);

            var p = new BsdlParser(io_root, relative_path) { ErrorOptions = BsdlErrorOptions.Report | BsdlErrorOptions.Throw };

            // The dummy component only receives the parsed Bsdl.
            var comp = new NCComponent("__dummy__");
            p.Parse(comp);

            return (comp.Bsdl, p.Errors.FirstOrDefault());
        }
    }


    public abstract class DeviceVariationValidationBase<T>
    {
        /// <summary>
        /// Returns the BSDL info for a core plus an error, or null as the error when there is none.
        /// </summary>
        public delegate (ComponentBsdlInfo, Error) GetCompBsdlInfo(JtagCore core);

        private readonly IQueryRootAdapter<T> m_adapter;

        private readonly GetCompBsdlInfo m_getCompBsdlInfo;


        protected DeviceVariationValidationBase(IQueryRootAdapter<T> adpater, GetCompBsdlInfo getCompBsdlInfo)
        {
            m_adapter = adpater;
            m_getCompBsdlInfo = getCompBsdlInfo;
        }

        public Error Validate(T root, Variation variation)
        {
            // Arms are tested in order, so a variation matching several types takes the first one
            // that fits.
            return variation switch
            {
                FunctionallyTestedRemovedVariation testRemoved => ValidateTestRemoved(root, testRemoved),
                DeviceVariation deviceVariation                => ValidateDeviceVariation(root, deviceVariation),
                ConnectionVariation connectionVariation        => ValidateConnectionVariation(root, connectionVariation),
                _                                              => throw new ArgumentException($"Variation {variation} cannot be applied to a device."),
            };
        }


        /// <summary>
        /// Passes only when the adapter reports the root as a JTAG test device. A root with no
        /// descriptor skips the mismatch check and gets the error unless the adapter reports it as
        /// a JTAG test device.
        /// </summary>
        Error ValidateTestRemoved(T root, FunctionallyTestedRemovedVariation variation)
        {
            var root_desc    = m_adapter.ToDescriptor(root);
            var variant_desc = variation.Device;

            if (root_desc != null && !root_desc.Equals(variant_desc))
                throw CreateReferenceMismatchException(variant_desc.ToLink(), root_desc.ToLink());

            if (m_adapter.IsJtagTest(root))
                return null;

            return new Error($"Cannot remove Test from {variant_desc.ToLink()} as the device is not categorised as JTAG and Test. Failed to apply Variation.");
        }


        Error ValidateDeviceVariation(T root, DeviceVariation variation)
        {
            var root_desc = m_adapter.ToDescriptor(root);

            if (root_desc != null && !root_desc.Equals(variation.Device.ToDescriptor()))
                throw CreateReferenceMismatchException(variation.Device.ToLink(), root_desc.ToLink());


            var var_dev  = variation.Device;
            var var_desc = var_dev.ToDescriptor();

            // Runs after the reference check. A missing root is an error unless the device is a
            // connect device.
            var missing_cat_error = CheckForMissingRootCategorisation(
                root,
                variation,
                var_desc.ToDeviceRef());
            if (missing_cat_error != null)
                return missing_cat_error;


            var var_jtag    = var_dev as JtagDeviceBase;
            var root_is_jtag = m_adapter.IsJtag(root);

            // Neither device is JTAG, so we're done.
            if (var_jtag == null && !root_is_jtag)
                return null;

            // Root is JTAG (or test).
            if (root_is_jtag && var_jtag == null)
            {
                // Root project is JTAG yet variation is not
                if (var_dev is UnfittedDevice || var_dev is TestDevice)
                    return null;

                return CreateJtagToNonJtagError(var_desc, variation.Device.Type);
            }

            // Root is non-JTAG (or missing root element), variation is JTAG.
            if (!root_is_jtag && var_jtag != null)
            {
                return CreateNonJtagToJtagError(
                    var_desc
                );
            }


            // Both variation and root project are JTAG.
            return CheckMcdAndTdiTdo(root, var_jtag);
        }


        /// <summary>
        /// Checks that multicore status agrees, then that each variant chain has a root chain with
        /// the same TDI, the same TDO, and all of the variant's core names. The first failure is
        /// returned.
        /// </summary>
        private Error CheckMcdAndTdiTdo(T root, JtagDeviceBase variantDevice)
        {
            string GetText(bool isMulticore)
                => isMulticore ? "multicore" : "single-core";


            // The link is taken from the root's descriptor. When that descriptor exists, the
            // reference check has already required it to equal the variant's.
            var variantLink = m_adapter.ToDescriptor(root).ToLink();

            var rootIsMulticore    = m_adapter.IsMcd(root);
            var variantIsMulticore = variantDevice is MulticoreDevice;

            if (rootIsMulticore != variantIsMulticore)
            {
                return new Error($"Cannot vary {GetText(rootIsMulticore)} JTAG device {variantLink} to {GetText(variantIsMulticore)}. Failed to apply variation.");
            }

            var variant_chain_info = GetVariantChainInfo(variantDevice, out var parse_error);

            // A BSDL parse error is reported before any chain is compared.
            if (parse_error != null)
            {
                return new Error(
                    $"Could not parse BSDL file {variantDevice.AllBsdlFiles.First()} for " +
                    $" JTAG device {variantLink}: {parse_error.Message}. Failed to apply variation.");
            }

            // Materialized once because it is searched for each variant chain.
            var chain_info = m_adapter.GetChainInfo(root).ToList();
            foreach (var (cores, vTdi, vTdo) in variant_chain_info)
            {
                // Chains are paired by TDI alone. A variant chain with TDI "A1" and TDO "B2",
                // against a root chain with TDI "A1" and TDO "B3", fails on TDO.
                var match = chain_info.FirstOrDefault(x => x.Tdi == vTdi);

                if (match == null)
                {
                    return new Error($"Variation for JTAG device {variantLink} has TDI pin '{vTdi}' which is inconsistent with the Root Project. Failed to apply variation.");
                }

                if (match.Tdo != vTdo)
                {
                    return new Error($"Variation for JTAG device {variantLink} has TDO pin '{vTdo}' (with TDI of '{vTdi}') which is inconsistent with the Root Project. Failed to apply variation.");
                }

                // Core order does not matter, and the root may have extra cores.
                var firstMissing = cores.FirstOrDefault(n => !match.CoreNames.Contains(n));

                if (firstMissing != null)
                {
                    return new Error($"Core '{firstMissing}' not found on JTAG device {variantLink}. Failed to apply variation.");
                }
            }

            return null;
        }


        /// <summary>
        /// A multicore device uses the chains in its file directly. Any other device yields one
        /// chain from ParseCoreBsdlInfo, and only that path can set error.
        /// </summary>
        private IEnumerable<ChainNameAndPins> GetVariantChainInfo(JtagDeviceBase device, out Error error)
        {
            error = null;

            if (device == null)
            {
                return Enumerable.Empty<ChainNameAndPins>();
            }

            if (device is MulticoreDevice mcd)
            {
                return mcd.File.Chains.Select(c =>
                    new ChainNameAndPins(
                        c.Cores.Select(a => a.Name),
                        c.Pins.Tdi,
                        c.Pins.Tdo));
            }

            return ParseCoreBsdlInfo(device, out error).Singleton();
        }


        /// <summary>
        /// Uses the BSDL already attached to the device's NCComponent when there is one. Otherwise
        /// it parses the first core's file through the injected delegate. The pins are read from
        /// the returned info even when parseError is set, which is why the caller checks the error
        /// first.
        /// </summary>
        private ChainNameAndPins ParseCoreBsdlInfo(JtagDeviceBase device, out Error parseError)
        {
            parseError = null;

            var names = device.Cores.Select(c => c.Name);

            if (device.NCComponent != null)
                return new ChainNameAndPins(
                    names,
                    device.NCComponent.Bsdl.PortTdi,
                    device.NCComponent.Bsdl.PortTdo);


            // First throws InvalidOperationException when the device has no cores.
            var core = device.Cores.First();

            ComponentBsdlInfo info;
            (info, parseError) = m_getCompBsdlInfo(core);
            return new ChainNameAndPins(
                names,
                info.PortTdi,
                info.PortTdo);
        }


        /// <summary>
        /// Only ConnectPDD connections are accepted. Here missing categorisation is checked before
        /// the reference, the reverse of the device-variation order.
        /// </summary>
        Error ValidateConnectionVariation(T root, ConnectionVariation variation)
        {
            var root_desc = m_adapter.ToDescriptor(root);

            if (!(variation.Connection is ConnectPDD pdd))
            {
                throw new ArgumentException($"Cannot apply variation {variation} to device {root_desc?.ToLink()}, mismatch in connection type.");
            }

            var device_ref = pdd.Reference;
            var error      = CheckForMissingRootCategorisation(root, variation, device_ref);
            if (error != null)
                return error;

            if (root_desc != null && !root_desc.Equals(device_ref.ToDescriptor()))
                throw CreateReferenceMismatchException(device_ref.ToLink(), root_desc.ToLink());


            // A JTAG root cannot be varied to a PDD connection.
            if (m_adapter.IsJtag(root))
                return CreateJtagToNonJtagError(device_ref.ToDescriptor(), NCCompType.ConnectPDD);

            return null;
        }


        ArgumentException CreateReferenceMismatchException(DescriptorLink variant, DescriptorLink root)
        {
            return new ArgumentException($"Reference mismatch, cannot apply variation for device {variant} to device {root}.");
        }

        static Error CreateNonJtagToJtagError(DeviceDescriptor desc)
        {
            return new Error($"Cannot vary non-JTAG device {desc.ToLink()} to JTAG device. Failed to apply variation.");
        }

        static Error CreateJtagToNonJtagError(DeviceDescriptor desc, NCCompType type)
        {
            return new Error($"Cannot vary JTAG device {desc.ToLink()} to {EnumStringAttribute.ToString(type)}. Failed to apply Variation.");
        }

        /// <summary>
        /// Returns an error only when the adapter reports the root as uncategorised and the device
        /// is not a connect device. The variation builds the error itself.
        /// </summary>
        Error CheckForMissingRootCategorisation(T root, Variation variation, DeviceRef device)
        {
            if (!m_adapter.IsMissingCategorisation(root))
                return null;

            if (m_adapter.IsConnectDevice(device))
                return null;

            var error = variation.CreateMissingRootElementError();

            return error;
        }
    }
}

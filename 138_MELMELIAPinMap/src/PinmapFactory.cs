using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELMELIA.Collections;
using MELMELIA.PinMap.Parser;
using MELMELIA.PinMap.Properties;

namespace MELMELIA.PinMap
{
    /// <summary>
    /// Factory for producing <see cref="PinMapping"/> instances
    /// </summary>
    public static class PinmapFactory
    {
        /// <summary>
        /// Produces a <see cref="PinMapping"/> instance from the builtin pin mapping type
        /// </summary>
        /// <param name="type">Builtin pin mapping type</param>
        /// <param name="isXJLink2">True if this pin mapping targets XJLink2</param>
        /// <param name="powerPins">The power override for this pinmap</param>
        /// <returns>A <see cref="PinMapping"/> instance</returns>
        /// <exception cref="NotSupportedException">Thrown when this builtin pinmap does not support the target device (e.g. mix
        /// of XJLink vs XJLink2)</exception>
        /// <exception cref="InvalidOperationException">This method hasn't been able to get the pinmap from the builtin location, or
        /// the builtin pinmap content contains errors</exception>
        public static PinMapping Create(PinMappingType type, bool isXJLink2, PowerFromUsb powerPins = PowerFromUsb.Default)
        {
            // Templates are cached and shared, so the result is always a new PinMapping copied
            // from the template and never the template itself.
            var template = GetTemplate(type, isXJLink2);
            // Default keeps the power setting from the template; any other value reads the Pin1
            // and Pin11 flags directly, so Neither turns both off.
            var pin1 = powerPins == PowerFromUsb.Default
                   ? template.PowerPin1FromUSB
                   : (powerPins & PowerFromUsb.Pin1) != 0;
            var pin11 = powerPins == PowerFromUsb.Default
                    ? template.PowerPin11FromUSB
                    : (powerPins & PowerFromUsb.Pin11) != 0;
            return new PinMapping(template) { PowerPin1FromUSB = pin1, PowerPin11FromUSB = pin11 };
        }

        /// <summary>
        /// Starts an XJLink1 or XJLink2 pinmap with no power pins set
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when this builtin pinmap does not support the target device (e.g. mix
        /// of XJLink vs XJLink2)</exception>
        /// <exception cref="InvalidOperationException">This method hasn't been able to get the pinmap from the builtin location, or
        /// the builtin pinmap content contains errors</exception>
        public static PinMapping StartWith(PinMappingType type, bool isXJLink2) 
            => Create(type, isXJLink2, PowerFromUsb.Neither);

        /// <summary>
        /// Copies a safe pinmap into the given <param name="pins"></param>
        /// </summary>
        /// <param name="pins">Pins to copy the safepinmap into</param>
        /// <param name="isXJLink2">True if the pinmap targets XJLink2</param>
        internal static void CopySafePinmap(ConnectorPin[] pins, bool isXJLink2) => 
            (isXJLink2 ? m_safeDataXJLink2 : m_safeData).CopyTo(pins, 0);

        private static PinMapping GetTemplate(PinMappingType type, bool isXJLink2)
        {
            // The target model is part of the key because each type has a separate template per
            // model.
            var key = (type, isXJLink2);

            // The cache is a plain Dictionary with no lock, so concurrent first loads of the same
            // key may each parse the resource before one result wins.
            if (m_cache.TryGetValue(key, out var template))
            {
                return template;
            }

            var newtemplate = Load(type, isXJLink2);
            m_cache[key] = newtemplate;
            return newtemplate;
        }

        private static PinMapping Load(PinMappingType type, bool isXJLink2)
        {
            // The support check runs before the resource lookup, so an unsupported pair throws
            // NotSupportedException rather than failing on a missing resource.
            if (isXJLink2 && !type.SupportsXJLink2)
            {
                throw new NotSupportedException($"The {type.DisplayName} pinmap is not supported on the XJLink2");
            }

            if (!isXJLink2 && !type.SupportsXJLink1)
            {
                throw new NotSupportedException($"The {type.DisplayName} pinmap is not supported on the original XJLink");
            }

            var text = GetResource(type, isXJLink2);
            return ParseResource(type, isXJLink2, text);
        }

        private static string GetResource(PinMappingType type, bool isXJLink2)
        {
            // The resource property name is built by convention from the type name plus "_XJLink1"
            // or "_XJLink2"; renaming a type or resource breaks that lookup.
            var resource = type.Name + "_XJLink" + (isXJLink2 ? "2" : "1");
            var info = typeof(Resources).GetProperty(resource, BindingFlags.NonPublic | BindingFlags.Static);
            // A missing property or a non-string value both yield null and throw
            // InvalidOperationException.
            return info?.GetValue(null) as string ??
                throw new InvalidOperationException(
                    $"Failed to get pinmap content for builtin type {type} for XJLink{(isXJLink2 ? "2" : "1")}");
        }

        private static PinMapping ParseResource(PinMappingType type, bool isXJLink2, string text)
        {
            var parser = new PinmapParser(text);
            var pinMap = parser.Parse();

            if (!pinMap.IsValid)
            {
                // Each parse error goes on its own tab-indented line so the exception lists every
                // problem in the built-in text, not just the first.
                var errs = pinMap.ParseErrors.Select(e => "\t" + e.Message).StringJoin("\r\n");
                throw new InvalidOperationException(
                    $"Pinmap for builtin type {type} for XJLink{(isXJLink2 ? "2" : "1")} contained errors:\r\n{errs}");
            }

            return pinMap;
        }

        private static void CreateSafePinmaps()
        {
            // Safe layouts are built in code and put in the cache up front, so GetTemplate never
            // looks for a resource for the Safe type.
            m_cache[(PinMappingType.Safe, false)] = new PinMapping(false);
            m_cache[(PinMappingType.Safe, true)] = new PinMapping(true);
        }

        /// <summary>
        /// Runs before any member is used, so the safe entries are always present in the cache.
        /// </summary>
        static PinmapFactory() => CreateSafePinmaps();

        
        private static readonly Dictionary<(PinMappingType, bool), PinMapping> m_cache =
            new Dictionary<(PinMappingType, bool), PinMapping>();

        /// <summary>
        /// Twenty pins for the older model: power on the first, ground on the fourth and last,
        /// everything else left as input.
        /// </summary>
        private static readonly ConnectorPin[] m_safeData = {
            new ConnectorPin(PinUsage.VCC, DriveStrength.Low),
            new ConnectorPin(PinUsage.Input), new ConnectorPin(PinUsage.Input), new ConnectorPin(PinUsage.GND, DriveStrength.High),
            new ConnectorPin(PinUsage.Input), new ConnectorPin(PinUsage.Input), new ConnectorPin(PinUsage.Input), new ConnectorPin(PinUsage.Input),
            new ConnectorPin(PinUsage.Input), new ConnectorPin(PinUsage.Input), new ConnectorPin(PinUsage.Input), new ConnectorPin(PinUsage.Input),
            new ConnectorPin(PinUsage.Input), new ConnectorPin(PinUsage.Input), new ConnectorPin(PinUsage.Input), new ConnectorPin(PinUsage.Input),
            new ConnectorPin(PinUsage.Input),
            new ConnectorPin(PinUsage.Input),
            new ConnectorPin(PinUsage.Input),
            new ConnectorPin(PinUsage.GND, DriveStrength.High)
        };

        /// <summary>
        /// Twenty pins for the newer model: ground on the tenth and twentieth with 100R termination
        /// and medium slew, every other pin an input on the bank input voltage.
        /// </summary>
        private static readonly ConnectorPin[] m_safeDataXJLink2 = {
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.GND, DriveStrength.Term100R, SlewRate.Medium),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.Input, PinInputVoltage.Use_Bank_Input),
            new ConnectorPin(PinUsage.GND, DriveStrength.Term100R, SlewRate.Medium),
        };
    }
}

// Configuration values are the actual values used for a device.
// Collection maybe null (and will be for anything that is not device configuration types)
// It is safe to access fields on null.  They will not be needed.
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses.Config
{
   /// <summary>
   /// Values are grouped per device reference, each group keyed by variable name. Defined variables
   /// are kept separately per device so CheckDevice can compare the two.
   /// </summary>
   public class ConfigValueCollection : IReadOnlyConfigValueCollection
   {
      readonly Dictionary<string, StringKeyCollection<ConfigValue>> m_values = new Dictionary<string, StringKeyCollection<ConfigValue>>();
      readonly Dictionary<string, StringKeyCollection<Variable>> m_definedVariables = new Dictionary<string, StringKeyCollection<Variable>>();

      /// <summary>
      /// True when no device has any value, including when devices exist with empty groups.
      /// </summary>
      public bool IsEmpty => !m_values.Values.Any(tbl => tbl.Any());

      /// <summary>
      /// Adding a second value with the same variable name for the same device goes to the keyed
      /// collection, which decides how duplicates are handled.
      /// </summary>
      public void Add(ConfigValue value)
      {
         if (!m_values.TryGetValue(value.Reference, out StringKeyCollection<ConfigValue> refs)) {
            refs = new StringKeyCollection<ConfigValue>();
            m_values.Add(value.Reference, refs);
         }
         refs.Add(value);
      }

      /// <summary>
      /// Replaces the device's whole value set. Empty strings and empty integers are dropped, so
      /// they later count as unset. Values of any other subclass are silently left out.
      /// </summary>
      public void UpdateDeviceConfig(string deviceReference, IEnumerable<ConfigValue> values)
      {
         // Checked before anything is replaced, so a bad call leaves the old values in place.
         if (values.Any(cv => cv.Reference != deviceReference)) {
            throw new ArgumentException("At least one config value is for the wrong device", "values");
         }
         StringKeyCollection<ConfigValue> vs = new StringKeyCollection<ConfigValue>();
         foreach (ConfigValue v in values) {
            switch (v) {
            case StringConfigValue scv: {
                  if (!String.IsNullOrEmpty(scv.Value)) {
                     vs.Add(v);
                  }
                  break;
               }
            case IntegerConfigValue icv: {
                  if (!icv.IsEmpty) {
                     vs.Add(v);
                  }
                  break;
               }
            }
         }
         m_values[deviceReference] = vs;
      }

      public void UpdateDeviceFile(string deviceReference, IEnumerable<Variable> variablesToSet)
      {
         // Replaces the defined variables for the device; the stored values are not touched here.
         m_definedVariables[deviceReference] = new StringKeyCollection<Variable>(variablesToSet);
      }

      public Error? CheckDevice(Common.DeviceDescriptor device)
      {
         // Potential errors
         // 1. No configuration set at all
         // 2. Config variable removed from device.conf
         // 3. Config variable has new type in device.conf
         // 4. Unset config variable that has no default
         //
         // 2 and 3 can both result in type mismatches.
         // They can both be solved by removing the config value and
         // failing the no-value-unch-unset test and so doing error 1.
         //
         // 4 can also be solved by setting the value to the device.conf default
         // If such a default is not there, then it is an error and they must change it

         if (!m_definedVariables.TryGetValue(device.Reference, out StringKeyCollection<Variable>? defVars) || !defVars.Any()) {
            // This device has no defined variables.  No population
            return null;
         }

         // If there is no configuration, we must set it.
         // This is not automatic as we don't want to prevent the user from exiting the dialog and
         // it is up to them to OK the population dialog which will set values using this same process
         if (!m_values.TryGetValue(device.Reference, out StringKeyCollection<ConfigValue>? confVars)) {
            return new Error($"No configuration set for device {device.ToLink()}")
            {
               Screens = new[] { ScreenId.Configure }
            };
         }

         // compare the set of variables with the properties we already have
         // 1. delete anything where names match but the type has changed
         // the dont matters, the first deletion will trigger an error is there are problems

         List<ConfigValue> brokenTypes = new List<ConfigValue>();
         // A value is broken when its variable is no longer defined or its base type has changed,
         // for example INT to STRING.
         foreach (var cv in confVars) {
            if (!defVars.TryGetValue(cv.Key, out Variable vbl)) {
               brokenTypes.Add(cv);
            } else {
               // remove anything where the generational type does not match (eg integer / integer ranges)
               if (vbl.Type.BaseType != cv.Type) {
                  brokenTypes.Add(cv);
               }
            }
         }
         // Removal is done in a second pass because the collection cannot change while it is being
         // enumerated.
         foreach (var cv in brokenTypes) {
            confVars.Remove(cv);
         }

         // 2. Now we have only variables with the right name and base type, add any that are missing
         foreach (var vbl in defVars) {
            // Missing values are filled in the stored collection itself, so this check changes the
            // device's configuration as a side effect.
            if (confVars[vbl.Name] is null) {
               // check if the conditions require it to be set but if the condition can't be parsed there's an error
               bool mustSet = true;
               if (vbl.HasCondition) {
                  // Built for each missing conditional variable so it sees the defaults already
                  // added earlier in this loop.
                  var evaluator = new ConditionEvaluator(defVars, confVars);
                  try {
                     mustSet = evaluator.Evaluate(vbl.Name, vbl.Condition);
                  } catch (ConditionParseException e) {
                     return new Error(e);
                  }
               }
               if (mustSet) {
                  if (vbl.HasDefault) {
                     // The default is copied with this device's reference, so it is never shared
                     // between devices.
                     confVars.Add(vbl.Default.WithReference(device.Reference));
                  } else {
                     // Returns on the first unset variable without a default; values filled before
                     // this point stay in place.
                     return new Error($"Not all configuration values have been set for device {device.ToLink()}")
                     {
                        Screens = new[] { ScreenId.Configure }
                     };
                  }
               }
            }
         }

         return null;
      }

      public void RemoveDeviceConfig(string deviceReference)
      {
         m_values.Remove(deviceReference);
      }

      /// <summary>
      /// Matches by device and variable name only, not by value.
      /// </summary>
      public bool Contains(ConfigValue value) =>
         m_values.TryGetValue(value.Reference, out var xs) && xs.ContainsKey(value.VariableName);

      public IEnumerable<ConfigValue> this[string reference]
      {
         get {
            m_values.TryGetValue(reference, out var result);
            // Unknown devices give an empty sequence rather than null.
            return result ?? Enumerable.Empty<ConfigValue>();
         }
      }

      /// <summary>
      /// Yields every value ordered by device reference and then variable name, so output is stable
      /// whatever the dictionary order.
      /// </summary>
      public IEnumerator<ConfigValue> GetEnumerator() => m_values
         .Keys
         .SelectMany(device => m_values[device], (device, value) => new { device, value })
         .OrderBy(a => a.value.Reference).ThenBy(a => a.value.VariableName)
         .Select(a => a.value)
         .GetEnumerator();

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
   }
}

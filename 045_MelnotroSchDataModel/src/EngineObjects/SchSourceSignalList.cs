/*
 * Treats a template whose file name is "SourceSignals" as a list of named source signals held as
 * implementations among its contained objects. Static helpers find such a template among a
 * container's direct child templates, create and add one, or remove it. Implicit conversions turn
 * a template into the wrapper and back, and both pass null through. Signals are found by index or
 * by model name, ignoring case. AddSourceSignal returns a signal that already has the name instead
 * of adding a duplicate. Each conversion from a template makes a new wrapper over the same
 * template, so the wrapper keeps no state of its own.
 */
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.TimeStamp;
using Rt_Schematic;
using SCHInterfaces;
using System;
using System.Linq;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchSourceSignalList
    {
        private readonly SchTemplate wrappedObject;

        /// <summary>
        /// This file name marks a template as the signal list. IsSourceSignalList compares it
        /// ignoring case, so "sourcesignals" also matches.
        /// </summary>
        private const string KeySourceSignals = "SourceSignals";

        /// <summary>
        /// Counts every contained object, not only implementations, so an index below Count can
        /// still give null from GetSourceSignal.
        /// </summary>
        public int Count => wrappedObject.ObjectsCount();

        #region Constructor and Creator Functions
        /// <summary>
        /// Private constructor, called only from static creator functions
        /// </summary>
        private SchSourceSignalList(SchTemplate schTemplate)
        {
            wrappedObject = schTemplate;
        }

        private static SchSourceSignalList Create(SchDataTemplate dataObject)
        {
            // Init stamps the marker file name, which lets GetSourceSignalList find this template
            // again later.
            var returnObject = new SchSourceSignalList(SchTemplate.Create(dataObject));
            returnObject.Init();
            return returnObject;
        }

        public static implicit operator SchTemplate(SchSourceSignalList schSourceSignalList)
        {
            if (schSourceSignalList == null)
                return null;
            return schSourceSignalList.wrappedObject;
        }

        public static implicit operator SchSourceSignalList(SchTemplate schTemplate)
        {
            if (schTemplate == null)
                return null;
            // This skips Init, so the template's file name is left as it is.
            return new SchSourceSignalList(schTemplate);
        }
        #endregion

        private static bool IsSourceSignalList(ITemplate template)
        {
            return KeySourceSignals.Equals(template.GetState_FileName(), StringComparison.OrdinalIgnoreCase);
        }

        public static SchSourceSignalList GetSourceSignalList(IBasicContainer container)
        {
            var iterator = new SchIterator(
                container.GetSchDataContainer(),
                RT_SchDataModel.TLookupDepth.eLookupChildren,
                TObjectId.eTemplateObject);

            // Searches only the container's direct children and takes the first match. If no
            // template matches, FirstOrDefault gives null and both casts pass it through, so the
            // result is null.
            return (SchSourceSignalList)(SchTemplate)iterator.GetObjects<ITemplate>().FirstOrDefault(IsSourceSignalList);
        }

        public static SchSourceSignalList CreateSourceSignalList(IBasicContainer container)
        {
            var signalList = Create(null);
            container.AddContainedObject((SchTemplate)signalList);
            return signalList;
        }

        public static void RemoveSourceSignalList(IBasicContainer container, SchSourceSignalList signalList)
        {
            container.RemoveContainedObject((SchTemplate)signalList);
        }

        public IImplementation GetSourceSignal(int index)
        {
            return GetObject(index) as IImplementation;
        }

        public IImplementation GetSourceSignal(string name)
        {
            // Count is read once at the start of the loop.
            for (int i = Count, index = 0; index < i; index++)
            {
                // The match ignores case, so asking for "clk" finds a signal whose model name is
                // "CLK".
                if (GetObject(index) is IImplementation implementation && string.Equals(name, implementation.GetState_ModelName(), StringComparison.OrdinalIgnoreCase))
                {
                    return implementation;
                }
            }
            return null;
        }

        public IImplementation AddSourceSignal(string name, string type)
        {
            // If the name is already present, the existing entry is returned with its type
            // unchanged. For example, AddSourceSignal("CLK", "Pulse") returns the existing "clk"
            // signal even if its type is "Sine".
            IImplementation implementation = GetSourceSignal(name);
            if (implementation == null)
            {
                implementation = SchImplementation.Create(null);
                implementation.SetState_ModelType(type);
                implementation.SetState_ModelName(name);
                wrappedObject.AddContainedObject(implementation);
            }
            return implementation;
        }

        public void RemoveSourceSignal(string name)
        {
            // Only the first signal with the name is removed. An unknown name does nothing.
            IImplementation implementation = GetSourceSignal(name);
            if (implementation != null)
            {
                wrappedObject.RemoveContainedObject(implementation);
            }
        }

        #region Initialisation and utility functions
        /// <summary>
        /// Initialisation
        /// </summary>
        private void Init()
        {
            wrappedObject.SetState_FileName(KeySourceSignals);
        }

        private SchContainedObject GetObject(int index)
        {
            // Entries are reached through the data container and mapped back to their owner. An
            // owner that is not a SchBasicContainer gives null.
            var dataContainer = wrappedObject.GetDataContainer().GetAt(index);
            return dataContainer?.GetOwner() as SchBasicContainer;
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Data.Project;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.Data.Project.Project;
using TObjectId = Rt_Schematic.TObjectId;

namespace Melnotro.Sch.SignalCreator.Signals
{
    public class ConnectionNameProvider
    {
        private readonly int[] objectsPriorities;
        public List<Func<ConnectionLink, PinBase, IMaskingDataProvider, HierarchyPath, Func<string>, bool, SignalName>>
            NameProvidersList { get; }

        // Options for project.
        public ProjectOptions ProjectOptions { get; }

        public int HighestPossibleObjectPriority { get; }
        public int LowestPossibleObjectPriority { get; }

        internal ConnectionNameProvider(List<Func<ConnectionLink, PinBase, IMaskingDataProvider, HierarchyPath, Func<string>, bool, SignalName>>
            nameProvidersList, ProjectOptions projectOptions, int highestPossibleObjectPriority, int[] objectsPriorities)
        {
            NameProvidersList = nameProvidersList;
            ProjectOptions = projectOptions;
            HighestPossibleObjectPriority = highestPossibleObjectPriority;
            // The lowest priority is fixed at 0 whatever the stored priorities hold.
            LowestPossibleObjectPriority = 0;
            // The array is kept by reference, not copied.
            this.objectsPriorities = objectsPriorities;
        }
        /// <summary>
        /// Gets the priority of a net label, a pin, or a pin owned by a port, power symbol,
        /// sheet symbol or cross sheet connector. Other objects get the priority stored at index 0.
        /// </summary>
        /// <param name="coreObject">The object from which the priority should be retrieved.</param>
        /// <param name="busSignalsIndex">The index of the bus signal or null if it is no bus.</param>
        public int GetObjectPriority(CoreObject coreObject, int? busSignalsIndex = null)
        {
            switch (coreObject)
            {
                case NetLabel netLabel:
                    return GetObjectPriority(TObjectId.eNetLabel, busSignalsIndex);
                // Pin must be tested before PinBase, otherwise plain pins would be ranked by their
                // owner.
                case Pin signalPin:
                    return GetObjectPriority(TObjectId.ePin, busSignalsIndex);
                case PinBase pin:
                    switch (pin.OwnerObject)
                    {
                        case CrossSheetConnector cSheetConnector:
                            return GetObjectPriority(TObjectId.eCrossSheetConnector, busSignalsIndex);
                        case Port port:
                            return GetObjectPriority(TObjectId.ePort, busSignalsIndex);
                        case PowerObject powerObject:
                            return GetObjectPriority(TObjectId.ePowerObject, busSignalsIndex);
                        case SheetSymbol sheetSymbol:
                            return GetObjectPriority(TObjectId.eSheetSymbol, busSignalsIndex);
                    }

                    break;
            }

            // Any other object, including a PinBase whose owner matches none of the cases, gets
            // the entry at index 0 and never receives the bus shift.
            return objectsPriorities[0];
        }

        /// <summary>
        /// Gets the priority stored for the object type.
        ///
        /// The priority is raised by half the number of name providers if busSignalsIndex is not null.
        /// </summary>
        /// <param name="objectType">The object type from which the priority should be retrieved.</param>
        /// <param name="busSignalsIndex">The index of the bus signal or null if it is no bus.</param>
        public int GetObjectPriority(TObjectId objectType, int? busSignalsIndex = null)
        {
            // The enum value is used directly as an array index, so objectsPriorities must have an
            // entry for every TObjectId handled here or this throws IndexOutOfRangeException.
            int objectPriority = objectsPriorities[(int)objectType];
            // With a bus index the result is shifted by half the provider count, integer division.
            // Example: 10 providers and a stored priority of 3 give 8; 7 providers give 3 + 3 = 6.
            // The value of the bus index itself is never used, only whether it is present.
            return busSignalsIndex != null ? NameProvidersList.Count / 2 + objectPriority : objectPriority;
        }
    }
}

/*
 * Holds the option values for a library part update as plain mutable fields. Each setter stores
 * its argument without checks, and the matching getter returns it. A new instance starts with the
 * runtime defaults, all flags false and all references null, until SetState_Default sets every
 * field to a standard baseline.
 */
using RT_Workspace;
using UpdateOptions.Interfaces;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class LibraryUpdatePartOptionsAdapter : ILibraryUpdatePartOptions
    {
        /// <summary>
        /// These fields keep their runtime defaults until a setter or SetState_Default assigns
        /// them. A freshly built instance therefore reports every Do and Preserve flag as false,
        /// which is the opposite of the SetState_Default baseline.
        /// </summary>
        private bool createdModelChanges;
        private bool updatePartIdLock;
        private bool createdParamChanges;
        private ISheetSymbol deviceSheet;
        /// <summary>
        /// graphics, models, parameters and update hold the values behind
        /// SetDoGraphics/GetDoGraphics, SetDoModels/GetDoModels, SetDoParameters/GetDoParameters
        /// and SetDoUpdate/GetDoUpdate.
        /// </summary>
        private bool graphics;
        private bool models;
        private bool parameters;
        /// <summary>
        /// The string fields hold replacement targets for the update. Null is a valid stored value
        /// and is what SetState_Default leaves in them.
        /// </summary>
        private string newFootprint;
        private IPart libraryPart;
        private string newDesignItemId;
        private bool update;
        private bool fullReplace;
        private string newLibFullIdentifier;
        private string newLifeCycleState;
        private string newSymbolLibraryPath;
        private string newSymbolReference;
        private bool preserveParameterLocations;
        private bool preserveParameterVisibility;
        private bool updateDesignatorLock;

        /// <summary>
        /// No setter validates or copies its argument, so null strings, a null part and a null
        /// sheet symbol are all stored as given.
        /// </summary>
        public void SetCreatedModelChanges(bool argValue)
        {
            createdModelChanges = argValue;
        }

        public void SetCreatedParamChanges(bool argValue)
        {
            createdParamChanges = argValue;
        }

        public void SetDeviceSheet(ISheetSymbol argValue)
        {
            deviceSheet = argValue;
        }

        public void SetDoGraphics(bool argValue)
        {
            graphics = argValue;
        }

        public void SetDoModels(bool argValue)
        {
            models = argValue;
        }

        public void SetDoParameters(bool argValue)
        {
            parameters = argValue;
        }

        public void SetDoUpdate(bool argValue)
        {
            update = argValue;
        }

        public void SetFullReplace(bool argValue)
        {
            fullReplace = argValue;
        }

        public void SetLibraryPart(IPart argValue)
        {
            libraryPart = argValue;
        }

        public void SetNewDesignItemID(string argValue)
        {
            newDesignItemId = argValue;
        }

        public void SetNewFootprint(string argValue)
        {
            newFootprint = argValue;
        }

        public void SetNewLibFullIdentifier(string argValue)
        {
            newLibFullIdentifier = argValue;
        }

        public void SetNewLifeCycleState(string argValue)
        {
            newLifeCycleState = argValue;
        }

        public void SetNewSymbolLibraryPath(string argValue)
        {
            newSymbolLibraryPath = argValue;
        }

        public void SetNewSymbolReference(string argValue)
        {
            newSymbolReference = argValue;
        }

        public void SetPreserveParameterLocations(bool argValue)
        {
            preserveParameterLocations = argValue;
        }

        public void SetPreserveParameterVisibility(bool argValue)
        {
            preserveParameterVisibility = argValue;
        }

        public void SetUpdateDesignatorLock(bool argValue)
        {
            updateDesignatorLock = argValue;
        }

        public void SetUpdatePartIDLock(bool argValue)
        {
            updatePartIdLock = argValue;
        }

        public bool GetCreatedModelChanges()
        {
            return createdModelChanges;
        }

        public bool GetCreatedParamChanges()
        {
            return createdParamChanges;
        }

        public ISheetSymbol GetDeviceSheet()
        {
            return deviceSheet;
        }

        public bool GetDoGraphics()
        {
            return graphics;
        }

        public bool GetDoModels()
        {
            return models;
        }

        public bool GetDoParameters()
        {
            return parameters;
        }

        public bool GetDoUpdate()
        {
            return update;
        }

        public bool GetFullReplace()
        {
            return fullReplace;
        }

        public IPart GetLibraryPart()
        {
            return libraryPart;
        }

        public string GetNewDesignItemID()
        {
            return newDesignItemId;
        }

        public string GetNewFootprint()
        {
            return newFootprint;
        }

        public string GetNewLibFullIdentifier()
        {
            return newLibFullIdentifier;
        }

        public string GetNewLifeCycleState()
        {
            return newLifeCycleState;
        }

        public string GetNewSymbolLibraryPath()
        {
            return newSymbolLibraryPath;
        }

        public string GetNewSymbolReference()
        {
            return newSymbolReference;
        }

        public bool GetPreserveParameterLocations()
        {
            return preserveParameterLocations;
        }

        public bool GetPreserveParameterVisibility()
        {
            return preserveParameterVisibility;
        }

        public bool GetUpdateDesignatorLock()
        {
            return updateDesignatorLock;
        }

        public bool GetUpdatePartIDLock()
        {
            return updatePartIdLock;
        }

        /// <summary>
        /// Assigns every field, so after this call nothing set earlier survives. Callers that want
        /// defaults plus a few overrides must call this first and then the individual setters.
        /// </summary>
        public void SetState_Default()
        {
            update = true;
            // The six replacement strings, the library part and the device sheet are cleared so
            // that no target from an earlier update carries over.
            newLibFullIdentifier = null;
            newDesignItemId = null;
            newSymbolLibraryPath = null;
            newSymbolReference = null;
            newLifeCycleState = null;
            newFootprint = null;
            libraryPart = null;
            deviceSheet = null;
            // Both created-changes flags start false. These are the only flags the baseline leaves
            // off.
            createdParamChanges = false;
            createdModelChanges = false;
            // Full replace, both locks, both preservation flags and the three Do flags are all
            // switched on, matching update being set true at the start.
            fullReplace = true;
            updateDesignatorLock = true;
            updatePartIdLock = true;
            preserveParameterLocations = true;
            preserveParameterVisibility = true;
            graphics = true;
            parameters = true;
            models = true;
        }
    }
}

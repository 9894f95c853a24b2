using System;
using System.Collections.Generic;
using RT_ClientServerInterface;
using RT_Library;
using Rt_Schematic;
using SimModel.Infrastructure;

namespace SimModel.DataModels.ImplementationsData
{
    /// <summary>
    /// Root object for model ATL files.
    /// </summary>
    public class ImplementationData
    {
        /// <summary>
        /// ExcludedParts is split on commas with spaces trimmed, so " 1, 3" gives the parts 1 and
        /// 3.
        /// </summary>
        private const char ExcludedPartsDelimiterKey = ',';
        private const char ExcludedPartsWhiteSpaceKey = ' ';

        /// <summary>
        /// Keys are case insensitive, which matches the way parameter names are looked up
        /// elsewhere.
        /// </summary>
        private readonly Dictionary<string, ParameterData> parameters =
            new Dictionary<string, ParameterData>(StringComparer.OrdinalIgnoreCase);

        public string ComponentDesignItemID { get; protected set; } = string.Empty;
        public string ComponentSourceLibraryName { get; protected set; } = string.Empty;

        /// <summary>
        /// The location of the library holding the component. This is used to
        /// calculate a fully qualified file name which attempts to locate the file holding the
        /// model. There are a number of places where it may be, including the database, so
        /// by convention it is sensible to assume that such a file will be alongside the
        /// source library if the targeted model isspecified with only a filename (no path).
        /// </summary>
        public string ComponentLibraryIdentifier { get; protected set; } = string.Empty;

        /// <summary>
        /// The current part shown in the schematic.
        /// </summary>
        public int ComponentCurrentPart { get; protected set; } = 1;

        public string ComponentDesignator { get; protected set; } = string.Empty;

        public TLibIdentifierKind ComponentLibIdentifierKind { get; protected set; }

        /// <summary>
        /// How many parts there are in the current component (not necessarily the same
        /// as how many there are in the source library).
        /// </summary>
        public int ComponentPartCount { get; protected set; }

        public List<SchPin> ComponentPinList { get; protected set; } = new List<SchPin>();

        public string ModelKind { get; set; } = string.Empty;
        public string ModelSubKind { get; set; } = string.Empty;

        /// <summary>
        /// Usually holds a filename (no path) of the model text.
        /// </summary>
        public string ModelName { get; set; } = string.Empty;

        /// <summary>
        /// The actual location of the text holding the selected model. A fully qualified filename, a filename, or just
        /// the name of a library and assumed to have the same name as the DesignItem.
        /// </summary>
        public string ModelLocation { get; set; } = string.Empty;

        /// <summary>
        /// Where the models are stored locally.
        /// </summary>
        public string ModelCacheLocation { get; set; } = string.Empty;

        public string ModelDescription { get; set; } = string.Empty;
        public string ModelMap { get; set; } = string.Empty;
        public string ModelNetlist { get; set; } = string.Empty;
        public string ModelPrefix { get; set; } = string.Empty;
        public string ExcludedParts { get; set; } = string.Empty;
        public string Syntax { get; set; } = string.Empty;

        public ImplementationData()
        {
            // Normally the document library associated with the symbol is held in the
            // SchComponent object (in the current DXP build) while the library types passed
            // back in the hyperlink data are more like those in a workspace/server/db project/library.
            var view = DXP.GlobalVars.Client.GetCurrentView();
            // When there is no view or owner document, Document stays null and DocumentIsLibrary
            // stays false.
            if (null != view?.GetOwnerDocument())
            {
                Document = view.GetOwnerDocument();
                var filePath = Document.GetFileName();
                // Both the "SchLib" and "Lib" document kinds are treated as library documents.
                DocumentIsLibrary = StringUtils.StringsEqualIgnoreCase(
                                        DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(filePath), "SchLib")
                                    || StringUtils.StringsEqualIgnoreCase(
                                        DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(filePath), "Lib");
            }
        }

        public ModelFile ModelFile { get; protected set; }

        public PortMapping PortMapping { get; protected set; }

        /// <summary>
        /// When a loaded symbol is being edited, keep a copy of it's parameters (including any that we might
        /// add (which might be replicated elsewhere on the symbol.
        /// </summary>
        protected Dictionary<string, ParameterData> UpdatedParameters { get; private set; }

        public bool DocumentIsLibrary { get; protected set; }

        /// <summary>
        /// The document containing the sym.
        /// </summary>
        public IServerDocument Document { get; private set; }

        public bool ModelUseComponentLibrary { get; set; }

        protected Dictionary<string, ParameterData> Parameters
        {
            get { return parameters; }
        }

        public void UpdateParameters(Dictionary<string, ParameterData> newParameters)
        {
            // Each call replaces the whole dictionary, so parameters from an earlier call are
            // dropped.
            UpdatedParameters = new Dictionary<string, ParameterData>(StringComparer.OrdinalIgnoreCase);
            CopyParameters(newParameters, UpdatedParameters);
        }

        /// <summary>
        /// Try to locate and load the model file. Other model object dependent on this.
        /// </summary>
        /// <param name="useComponentLibrary">holds the model</param>
        /// <param name="libraryIdentifier">the library</param>
        /// <param name="modelName">usually no path, just the name of the symbol in the library which is so named</param>
        /// <param name="modelLocation">so a fully qualified path and filename, a filename, or the name of a library other than 'libraryPath'</param>
        /// <param name="useIntAndDbLibrary">a Sim setting to determine whether we should be looking at installed entities as well as those imported from the vault/db</param>
        public virtual void LoadModelFile(bool useComponentLibrary, string libraryIdentifier, string modelName, string modelLocation, bool useIntAndDbLibrary)
        {
            // if a path has been included with the library then we could assume that it is
            // something the intlib handler can deal with. If not, assume 'libraryIdentifier'
            // is the library of interest containing a model named 'modelName'.
            libraryIdentifier = VfsImports.FileExists(libraryIdentifier)
                                    ? libraryIdentifier
                                    : ComponentLibraryIdentifier;

            // The constructor also runs LoadModel, so this step does file lookup and loading right
            // away.
            ModelFile = new ModelFile(
                useComponentLibrary,
                ComponentLibIdentifierKind,
                libraryIdentifier,
                ComponentDesignItemID,
                modelName,
                modelLocation,
                ModelCacheLocation,
                SimParams.ModelTypeSim,
                useIntAndDbLibrary);
        }

        /// <summary>
        /// Clear off the model related content.
        /// </summary>
        public void ClearModelFile()
        {
            ModelFile = null;
        }

        /// <summary>
        /// Modify the excluded parts string to reflect changes when intending to set the USED/NON-USED state
        /// of the part.
        /// </summary>
        /// <param name="partIndex">alpha index of the part from 'A' up</param>
        /// <param name="state">the desired state</param>
        public void SetIsPartExcluded(int partIndex, bool state)
        {
            bool changed = false;
            var ex = new List<string>();
            // Entries are compared as text, so "01" does not match part 1.
            StringUtils.ExtractStrings(
                new[] { ExcludedPartsDelimiterKey },
                new[] { ExcludedPartsWhiteSpaceKey },
                ExcludedParts, ex);
            var pos = ex.IndexOf(partIndex.ToString());

            if (pos >= 0)
            {
                if (!state)
                {
                    ex.RemoveAt(pos);
                    changed = true;
                }
            }
            else
            {
                // Adding an index that is already present does nothing, so the list never holds
                // duplicates.
                if (state)
                {
                    ex.Add(partIndex.ToString());
                    changed = true;
                }
            }

            // maintain sorted order
            ex.Sort();

            // The text is rewritten only when the list changed. An unchanged list keeps its
            // original spacing and order.
            if (changed)
            {
                ExcludedParts = string.Join(string.Format("{0}", ExcludedPartsDelimiterKey), ex);
            }
        }

        public bool GetIsPartExcluded(int partIndex)
        {
            var ex = new List<string>();
            StringUtils.ExtractStrings(
                new[] { ExcludedPartsDelimiterKey },
                new[] { ExcludedPartsWhiteSpaceKey },
                ExcludedParts, ex);
            var pos = ex.IndexOf(partIndex.ToString());
            return pos >= 0;
        }

        public Dictionary<string, ParameterData> GetParametersCopy()
        {
            // Each entry is a new ParameterData, so changing the copy does not affect this
            // object's parameters.
            var d = new Dictionary<string, ParameterData>(StringComparer.OrdinalIgnoreCase);
            CopyParameters(parameters, d);
            return d;
        }

        /// <summary>
        /// FIll the object with all the data.
        /// May only be the tip of the iceberg as this is the last place that can be relied upon.
        /// FillComponentData and FillModelData assume the parent object has been called and is current.
        /// </summary>
        public virtual void FillImplementationData()
        {
        }

        /// <summary>
        /// Save the object data back to the component.
        /// </summary>
        public virtual void SaveImplementationData()
        {
        }

        protected List<ISch_Pin> GetPins(ISch_Component schComponent)
        {
            var pins = new List<ISch_Pin>();
            // Only pins at the first level are collected. Pins nested deeper in the component are
            // not.
            var objSet = new TObjectSet(new[] { TObjectId.ePin });
            var iterator = schComponent.SchIterator_Create();

            try
            {
                iterator.SetState_IterationDepth(TIterationDepth.eIterateFirstLevel);
                iterator.AddFilter_ObjectSet(ref objSet);
                var pin = iterator.FirstSchObject() as ISch_Pin;

                while (null != pin)
                {
                    pins.Add(pin);
                    pin = iterator.NextSchObject() as ISch_Pin;
                }
            }
            finally
            {
                // The iterator is destroyed in finally so it is released even if a cast or
                // iteration throws.
                schComponent.SchIterator_Destroy(ref iterator);
            }

            return pins;
        }

        /// <summary>
        /// Returns plain objects, but every entry is an ISch_Parameter.
        /// </summary>
        protected List<object> GetParameters(ISch_BasicContainer schObject)
        {
            var parameters = new List<object>();
            var objSet = new TObjectSet(new[] { TObjectId.eParameter });
            var iterator = schObject.SchIterator_Create();

            try
            {
                iterator.SetState_IterationDepth(TIterationDepth.eIterateFirstLevel);
                iterator.AddFilter_ObjectSet(ref objSet);
                var parameter = iterator.FirstSchObject() as ISch_Parameter;

                while (null != parameter)
                {
                    parameters.Add(parameter);
                    parameter = iterator.NextSchObject() as ISch_Parameter;
                }
            }
            finally
            {
                schObject.SchIterator_Destroy(ref iterator);
            }

            return parameters;
        }

        private void CopyParameters(Dictionary<string, ParameterData> source, Dictionary<string, ParameterData> destination)
        {
            // A null source or destination makes this a no-op.
            if (source == null || destination == null)
            {
                return;
            }

            foreach (var p in source.Values)
            {
                var newParameter = new ParameterData();
                newParameter.Copy(p);

                // If two entries share a name, ignoring case, the first one copied wins.
                if (!destination.ContainsKey(newParameter.Name))
                {
                    destination.Add(newParameter.Name, newParameter);
                }
            }
        }
    }
}

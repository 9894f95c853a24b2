/*
 * Manages the named parameters of drawing documents. There are three kinds: a fixed table of
 * predefined system parameters, user parameters stored on each document, and read-only parameters
 * read from the owning project. The constructor fills the predefined table.
 * AddSystemParametersToDocument seeds a document from it, and SmartCopyParameterList and
 * GetChangeParametersCommands check it to decide whether an incoming parameter gets system flags
 * or is treated as a user parameter. ProcessParameters expands "=Name" placeholders in text,
 * resolving each one through GetParameterValue, which works out built-in values from the document,
 * page or clock and otherwise falls back to project and document parameters. Lookups by name match
 * exactly, but placeholder text is matched without regard to case.
 */
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Designer.SystemDesign.External.Edp;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SystemDesign.External.Dxp;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Types;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using System.Text.RegularExpressions;
using System;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SdDrawing.Implementation.Data.Parameters
{
    [Export(typeof(IDocumentParameterService))]
    class DocumentParameterService : IDocumentParameterService
    {
        public const string ParamDelimiter = "=";
        public DocumentParameterService()
        {
            // The predefined table must be filled before any other member runs, because the copy,
            // command and seeding methods all read it.
            FillSystemParametersList();
        }

        /// <summary>
        /// Holds the templates for the predefined parameters, keyed by name. Dictionary.Add throws
        /// on a repeated key, so every name added to it must be distinct.
        /// </summary>
        private Dictionary<string, DrawingDocumentParameter> predefinedParameters = new Dictionary<string, DrawingDocumentParameter>();
        /// <summary>
        /// Returns a new list that holds a Clone of each source parameter, in source order, so
        /// later edits to the copies do not touch the source items.
        /// </summary>
        public List<DrawingDocumentParameter> CloneParameterList(IEnumerable<DrawingDocumentParameter> sourceList)
        {
            var res = new List<DrawingDocumentParameter>();
            foreach (var parameter in sourceList)
            {
                var parCopy = parameter.Clone();
                res.Add(parCopy);
            }
            return res;
        }

        /// <summary>
        /// A null project gives an empty list. Otherwise project parameters 0 to count-1 are read
        /// through the project's indexer and marked as project, system and non-editable, but not
        /// predefined.
        /// </summary>
        public IEnumerable<DrawingDocumentParameter> GetProjectParameters(RT_Workspace.IProject project)
        {
            var res = new List<DrawingDocumentParameter>();
            if (project != null)
            {
                var paramsCount = project.DM_ParameterCount();
                for (int i = 0; i < paramsCount; i++)
                {
                    var param = project.DM_Parameters(i);
                    var parameter = new DrawingDocumentParameter
                                        {
                                            Name = param.DM_Name(),
                                            IsProjectParameter = true,
                                            IsPredefined = false,
                                            IsSystem = true,
                                            IsEditable = false,
                                            Value = param.DM_Value()
                                        };
                    res.Add(parameter);
                }
            }
            return res;
        }

        /// <summary>
        /// Merges sourceList into destList by exact name. Predefined parameters get their flags
        /// refreshed, new user parameters are added, and values are copied only when copyValues is
        /// set.
        /// </summary>
        public void SmartCopyParameterList(IEnumerable<DrawingDocumentParameter> sourceList, IList<DrawingDocumentParameter> destList, bool deleteExcessive, bool copyValues)
        {
            // Items are removed while iterating a snapshot copy, so the removals do not disturb
            // the enumeration. A predefined parameter that is missing from sourceList is removed
            // here as well.
            if (deleteExcessive)
            {
                var tmpList = new List<DrawingDocumentParameter>();
                tmpList.AddRange(destList);
                foreach (var destPar in tmpList)
                {
                    var sourcePar = GetParamByName(sourceList, destPar.Name);
                    if (sourcePar == null)
                    {
                        destList.Remove(destPar);
                    }
                }
            }
            foreach (var sourcePar in sourceList)
            {
                var destPar = GetParamByName(destList, sourcePar.Name);
                DrawingDocumentParameter sysParam = null;
                predefinedParameters.TryGetValue(sourcePar.Name, out sysParam);
                // A predefined name must already exist in destList, which is normally the case
                // after AddSystemParametersToDocument. If it is missing, an exception is thrown
                // instead of adding it.
                if (sysParam != null)
                {
                    if (destPar == null)
                    {
                        throw new Exception("Unexpected state: system parameter missing");
                    }
                    destPar.IsSystem = true;
                    destPar.IsPredefined = true;
                    destPar.IsEditable = sysParam.IsEditable;
                    // A predefined value is overwritten only when its template is editable, so
                    // computed entries keep their stored value.
                    if (sysParam.IsEditable && copyValues)
                    {
                        destPar.Value = sourcePar.Value;
                    }
                }
                else
                {
                    // Project parameters are skipped entirely, because they are re-read from the
                    // project rather than stored in the list.
                    if (!sourcePar.IsProjectParameter)
                    {
                        if (destPar == null)
                        {
                            // New user parameters are added as clones that are editable and
                            // non-system, whatever flags the source item carried.
                            var newParameter = sourcePar.Clone();
                            newParameter.IsEditable = true;
                            newParameter.IsSystem = false;
                            destList.Add(newParameter);
                        }
                        else
                        {
                            if (copyValues)
                            {
                                destPar.Value = sourcePar.Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds commands that mirror the flag refresh and user-parameter additions of
        /// SmartCopyParameterList. It does not remove anything and does not copy values, and
        /// destList itself is not changed by this method.
        /// </summary>
        public ICommand[] GetChangeParametersCommands(IEnumerable<DrawingDocumentParameter> sourceList, IList<DrawingDocumentParameter> destList, IPropertyCommandService commandService)
        {
            var cmds = new List<ICommand>();
            foreach (var sourcePar in sourceList)
            {
                var destPar = GetParamByName(destList, sourcePar.Name);
                DrawingDocumentParameter sysParam = null;
                predefinedParameters.TryGetValue(sourcePar.Name, out sysParam);
                if (sysParam != null)
                {
                    if (destPar == null)
                    {
                        throw new Exception("Unexpected state: system parameter missing");
                    }
                    // For each of the three flags, a command is requested from the service and
                    // added only when the service returns a non-null command.
                    cmds.AddIfNotNull(commandService.GetCommand(destPar, true, o => o.IsSystem, true));
                    cmds.AddIfNotNull(commandService.GetCommand(destPar, true, o => o.IsPredefined, true));
                    cmds.AddIfNotNull(commandService.GetCommand(destPar, sysParam.IsEditable, o => o.IsEditable, true));
                }
                else
                {
                    if (!sourcePar.IsProjectParameter && destPar == null)
                    {
                        var newParameter = sourcePar.Clone();
                        newParameter.IsEditable = true;
                        newParameter.IsSystem = false;
                        // The add, and its reverse removal, are passed to the command as delegates
                        // over destList, so the list changes only when the command runs.
                        var cmd = new AddOrRemoveCommand<IList<DrawingDocumentParameter>, DrawingDocumentParameter>(
                            destList, 
                            newParameter, 
                            AddOrRemoveOperation.Add, 
                            (parameters, item) => parameters.Add(item), 
                            (parameters, item) => parameters.Remove(item), 
                            "Parameters");
                        cmds.Add(cmd);
                    }
                }
            }
            return cmds.ToArray();
        }

        /// <summary>
        /// Null, empty or whitespace-only text is returned unchanged, before the context is
        /// checked.
        /// </summary>
        public string ProcessParameters(string sourceText, object context)
        {
            if (string.IsNullOrWhiteSpace(sourceText))
            {
                return sourceText;
            }

            var res = sourceText;
            var document = context as DrawingDocument;
            // The context must be a DrawingDocument or a DrawingObject, whose Document is used;
            // any other context throws.
            if (document == null)
            {
                if (context is DrawingObject)
                {
                    document = (context as DrawingObject).Document;
                }
                else
                {
                    throw new Exception("Invalid context");
                }
            }
            // Document parameters come first and project parameters after them. A name present in
            // both is resolved by GetParameterValue, which checks project parameters first.
            var paramsCollection = new List<DrawingDocumentParameter>();
            paramsCollection.AddRange(document.Parameters);
            paramsCollection.AddRange(GetProjectParametersForDocument(document));
            foreach (var parameter in paramsCollection)
            {
                // Each placeholder is the name with "=" in front. The containment test always uses
                // the original sourceText, while the replacements build up in res.
                var param = ("=" + parameter.Name).ToLower();
                if (sourceText.ToLower().Contains(param))
                {
                    var newParamValue = GetParameterValue(parameter.Name, context);
                    // The trailing \b stops a shorter name from matching inside a longer token.
                    // For example, "=Date" is not replaced inside "=DateTime", but it is replaced
                    // in "=Date." or at the end of the text.
                    Regex regex = new Regex(Regex.Escape(param) + @"\b", RegexOptions.IgnoreCase);
                    // A null value removes the placeholder.
                    res = regex.Replace(res,  (newParamValue ?? string.Empty));
                }
            }
            return res;
        }

        /// <summary>
        /// Finds the project that owns the document by its file name and returns that project's
        /// parameters, or an empty list if no project is found.
        /// </summary>
        public IEnumerable<DrawingDocumentParameter> GetProjectParametersForDocument(DrawingDocument document)
        {
            return GetProjectParameters(EdpHelper.GetProjectByDocumentFileName(document.FileName));
        }

        /// <summary>
        /// Resolves a value by name for a document, page or item context. Built-in names are
        /// computed from the current state, and other names go to project parameters, then
        /// ProjectName, then the document's own parameters.
        /// </summary>
        public string GetParameterValue(string parameterName, object context)
        {
            var item = context as DrawingDocumentItem;
            var document = context as DrawingDocument;
            if (document == null)
            {
                if (context is DrawingObject)
                {
                    document = (context as DrawingObject).Document;
                }
                else
                {
                    throw new Exception("Invalid context");
                }
            }

            switch (parameterName)
            {
                // Clock values are read on every call, so repeated expansion can give different
                // results.
                case "CurrentDate":
                    return DateTime.Now.Date.ToShortDateString();
                case "CurrentTime":
                    return DateTime.Now.ToShortTimeString();
                case "SheetTotal":
                    var total = document.Pages.Count;
                    return total.ToString();
                case "DocumentUnits":
                    var units = document.MeasurementSystem;
                    return units.ToString();
                case "DocumentScale":
                    return document.DocumentOptions.Scale.ToString();
                // The page comes from the context itself or from an item's Page. If there is no
                // page, the document's stored value is used. Otherwise the number is 1-based: the
                // third page, at index 2, gives "3".
                case "SheetNumber":
                    var page = context as DrawingDocumentPage;
                    if (page == null && item != null)
                    {
                        page = item.Page;
                    }
                    if (page == null)
                    {
                        return GetDocumentParameterValue(document, parameterName);
                    }
                    var number = document.Pages.IndexOf(page);
                    return (number + 1).ToString();
                case "DocumentName":
                    return System.IO.Path.GetFileName(document.FileName);
                case "DocumentFullPathAndName":
                    return document.FileName;
                // These view names have no computed value here and always read the document's
                // stored parameter.
                case "ViewScale":
                case "ViewLabel":
                case "ViewSide":
                case "ViewLayerName":
                    return GetDocumentParameterValue(document, parameterName);

                default:
                    // Any other name, including the predefined "Date", "Time" and "Revision", is
                    // first looked up among the project parameters by exact name.
                    var param = GetProjectParametersForDocument(document).FirstOrDefault(p => p.Name == parameterName);
                    if (param != null)
                    {
                        return param.Value;
                    }
                    else
                    {
                        // ProjectName is the file name of the project path. It is null when the
                        // document has no project or belongs to the workspace's free-documents
                        // project, and ProcessParameters then removes the placeholder.
                        if (parameterName == "ProjectName")
                        {
                            var prj = EdpHelper.GetProjectByDocumentFileName(document.FileName);
                            if (prj != null && prj != EdpHelper.Workspace.DM_FreeDocumentsProject())
                            {
                                return PathHelper.GetFileName(prj.DM_ProjectFullPath());
                            }
                            else
                            {
                                return null;
                            }
                        }
                        return GetDocumentParameterValue(document, parameterName);
                    }
            }
        }

        /// <summary>
        /// Returns null when the document has no parameter with this name, and an empty string when
        /// the parameter exists but has no value, so callers can tell the two cases apart.
        /// </summary>
        private string GetDocumentParameterValue(DrawingDocument document, string parameterName)
        {
            var par = GetParamByName(document.Parameters, parameterName);
            if (par == null)
            {
                return null;
            }
            if (par.Value != null)
            {
                return par.Value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Each template is marked system and predefined with a null value. IsEditable is left at
        /// the type's default, and that default controls whether SmartCopyParameterList copies
        /// values into these parameters.
        /// </summary>
        private void FillSystemParametersList()
        {
            predefinedParameters.Add("CurrentDate", new DrawingDocumentParameter() { Name = "CurrentDate", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("CurrentTime", new DrawingDocumentParameter() { Name = "CurrentTime", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("Date", new DrawingDocumentParameter() { Name = "Date", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("DocumentFullPathAndName", new DrawingDocumentParameter() { Name = "DocumentFullPathAndName", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("DocumentName", new DrawingDocumentParameter() { Name = "DocumentName", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("DocumentScale", new DrawingDocumentParameter() { Name = "DocumentScale", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("DocumentUnits", new DrawingDocumentParameter() { Name = "DocumentUnits", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("VersionControl_RevNumber", new DrawingDocumentParameter() { Name = "VersionControl_RevNumber", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("ProjectName", new DrawingDocumentParameter() { Name = "ProjectName", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("Revision", new DrawingDocumentParameter() { Name = "Revision", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("SheetNumber", new DrawingDocumentParameter() { Name = "SheetNumber", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("SheetTotal", new DrawingDocumentParameter() { Name = "SheetTotal", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("Time", new DrawingDocumentParameter() { Name = "Time", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("ViewLayerName", new DrawingDocumentParameter() { Name = "ViewLayerName", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("ViewSide", new DrawingDocumentParameter() { Name = "ViewSide", Value = null, IsSystem = true, IsPredefined = true});
            predefinedParameters.Add("ViewScale", new DrawingDocumentParameter() { Name = "ViewScale", Value = null, IsSystem = true, IsPredefined = true });
            predefinedParameters.Add("ViewLabel", new DrawingDocumentParameter() { Name = "ViewLabel", Value = null, IsSystem = true, IsPredefined = true });
        }

        /// <summary>
        /// The name match is case-sensitive and returns the first match in enumeration order, or
        /// null.
        /// </summary>
        private DrawingDocumentParameter GetParamByName(IEnumerable<DrawingDocumentParameter> parameters, string paramName)
        {
            return parameters.FirstOrDefault(p => p.Name == paramName);
        }

        /// <summary>
        /// Replaces all of the document's parameters, including user ones, with fresh clones of the
        /// templates, so no document shares a template instance.
        /// </summary>
        public void AddSystemParametersToDocument(DrawingDocument document)
        {
            document.Parameters.Clear();
            foreach (var par in predefinedParameters.Values)
            {
                document.Parameters.Add(par.Clone());
            }
        }
    }
}

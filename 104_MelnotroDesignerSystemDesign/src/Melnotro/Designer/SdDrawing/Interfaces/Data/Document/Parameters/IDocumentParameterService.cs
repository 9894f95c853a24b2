// Interface of DocumentParameterService.
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SystemDesign.External.Dxp;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using System;

namespace Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Parameters
{
    public interface IDocumentParameterService
    {
        List<DrawingDocumentParameter> CloneParameterList(IEnumerable<DrawingDocumentParameter> sourceList);
        IEnumerable<DrawingDocumentParameter> GetProjectParameters(RT_Workspace.IProject project);
        void SmartCopyParameterList(IEnumerable<DrawingDocumentParameter> sourceList, IList<DrawingDocumentParameter> destList, bool deleteExcessive, bool copyValues);
        ICommand[] GetChangeParametersCommands(IEnumerable<DrawingDocumentParameter> sourceList, IList<DrawingDocumentParameter> destList, IPropertyCommandService commandService);
        string ProcessParameters(string sourceText, object context);
        IEnumerable<DrawingDocumentParameter> GetProjectParametersForDocument(DrawingDocument document);
        string GetParameterValue(string parameterName, object context);
        void AddSystemParametersToDocument(DrawingDocument document);
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.Compilation.Compiler;
using Melnotro.Sch.Compilation.Compiler.Settings;
using Melnotro.Sch.Core;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Data.Project.Annotation;
using Melnotro.Sch.Interfaces.Verification;
using Melnotro.Sch.SignalCreator.ProjectUtils;
using RT_ClientServerInterface;
using RT_Workspace;
using Xunit;

namespace Sch.Tests
{
    /// <summary>
    /// Compiling a project (043) into signals and reporting the violations a check found.
    /// </summary>
    public class CompilationTests
    {
        static CompilationTests()
        {
            new SchDataModelFactory().CreateDataModel();
        }

        /// <summary>A violation as a check engine reports it: a floating net label.</summary>
        private sealed class LabelViolation : ISchViolation
        {
            public LabelViolation(NetLabel label) => AffectedObjects = new object[] { label };
            public TErrorKind ErrorKind => TErrorKind.eError_FloatingNetLabel;
            public TErrorLevel ErrorLevel => TErrorLevel.eErrorLevelWarning;
            public TConnectionCode Code1 => default;
            public TConnectionCode Code2 => default;
            public bool IsSuppressed => false;
            public IReadOnlyList<object> AffectedObjects { get; }
            public string DocumentPath() => @"C:\P\Sheet1.SchDoc";
            public string Description() => "Floating net label NET1";
        }

        [Fact]
        public void Compiled_project_has_the_labelled_net_and_reports_a_violation_on_its_label()
        {
            var project = SignalsTests.BuildProject(new SchematicFixture());
            var structure = new ProjectStructureBuilder(project.Schematics).Build(TFlattenMode.None);
            var hierarchies = HierarchyBuilder.Build(project, structure);

            var compiledData = ProjectCompiler.CreateCompiledData(project, structure, hierarchies, new List<ProjectVariant>(),
                new Annotations(new AnnotationDataContainer()), CompilationSettings.CreateDefault());

            Assert.Contains(compiledData.GetSignals(), signal => signal.FullNameInfo.FullName == "NET1");

            var violationManager = new ProjectAdapter(compiledData).ViolationManager;
            var label = project.Schematics.Values.Single().GetObjects().OfType<NetLabel>().Single();
            violationManager.AddViolation(new LabelViolation(label));

            var violation = violationManager.GetViolations().Single();
            Assert.Equal(TErrorKind.eError_FloatingNetLabel, violation.DM_ErrorKind());
            Assert.Equal(1, violation.DM_RelatedObjectCount());
            Assert.NotNull(violation.DM_RelatedObjects(0));
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using Melnotro.Sch.Compilation.Compiler;
using Xunit;

namespace Host.Tests
{
    /// <summary>
    /// The host's schematic editor on the schematic engine: a two-sheet project compiled through
    /// the engine's compilator.
    /// </summary>
    public class SchEditorTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SchEditor_" + Guid.NewGuid().ToString("N"));

        public SchEditorTests() => Directory.CreateDirectory(folder);

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void Compile_ListsTheNetsOfBothSheetsJoinedByTheirPowerPortAndStartsTheChecksWithoutTheCheckEngine()
        {
            var project = Path.Combine(folder, "Two.PrjPcb");
            File.WriteAllText(project, "[Document1]\nDocumentPath=Sheet1.SchDoc\n[Document2]\nDocumentPath=Sheet2.SchDoc\n");
            File.WriteAllText(Path.Combine(folder, "Sheet1.SchDoc"),
                "Component;R1;RES;2;2\nPin;R1;1;A;2;2;180\nPin;R1;2;B;4;2;0\nWire;1,2;0,2;0,5\nNetLabel;IN;0;4\n" +
                "Wire;5,2;6,2;6,0\nPower;GND;6;0\nComponent;R2;RES;2;8\nPin;R2;1;A;2;8;180\nPin;R2;2;B;4;8;0\nWire;1,8;0,8;0,5\n");
            File.WriteAllText(Path.Combine(folder, "Sheet2.SchDoc"),
                "Component;C1;CAP;2;2\nPin;C1;1;A;2;2;180\nPin;C1;2;B;4;2;0\nWire;5,2;6,2;6,0\nPower;GND;6;0\n");
            var output = new StringWriter();

            var exitCode = Melnotro.HostStandIn.Program.Run(new[] { "Melnotro.Sch.Core.dll", "SCH", "Compile", "--project", project, "--exit" }, output);

            Assert.Equal(0, exitCode);
            var text = output.ToString();
            Assert.Contains("[net] IN: R1-1 R2-1", text);
            Assert.Contains("[net] GND: C1-2 R1-2", text);
            Assert.Contains("[net] NetR2_2: R2-2", text);
            Assert.Contains("[net] NetC1_1: C1-1", text);
            Assert.Contains("[result] Nets=4|Violations=0", text);
            // Without Melnotro.Sch.Validation.dll the checks run on no check engine, and fail none.
            var failures = new List<Exception>();
            for (var failure = SchCompilator.Instance.GetException(); failure != null; failure = SchCompilator.Instance.GetException())
            {
                failures.Add(failure);
            }
            Assert.DoesNotContain(failures, f => f is NullReferenceException);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NotesSpace;
using ProjectPropertiesSpace;
using SelectConfSpace;
using Xunit;

namespace Scaffold.Tests
{
    /// <summary>
    /// WinForms parts (134, 151), run under Xvfb.
    /// </summary>
    public class NotesTests
    {
        private class FakeCad : INotesCAD
        {
            public List<string[]> Rows = new List<string[]>();
            public List<string[]> Written;
            public List<string[]> ReadNotes(string razdel) => Rows;
            public void WriteNotes(List<string[]> elements, string razdel) => Written = elements.ToList();
            public string[] GetVariantNames() => new[] { "V1" };
            public ProjectProperties projectProperties() => new ProjectProperties(new[,] { { "Обозначение", "АБВГ.123" } });
        }

        [Fact]
        public void MaterialsNotes_WritesTableRowsBackWithoutRepeatsAndWithVariantFlags()
        {
            var cad = new FakeCad();
            cad.Rows.Add(new[] { "Припой ПОС-61", "0,1", "кг", "", "0" });
            cad.Rows.Add(new[] { "Припой ПОС-61", "0,2", "кг", "", "1" });
            cad.Rows.Add(new[] { "Флюс", "0,01", "кг", "", "1" });

            var notes = new MaterialsNotes(cad);
            notes.WriteNotes();

            Assert.Equal(new[] { "Припой ПОС-61", "Флюс" }, cad.Written.Select(r => r[0]));
            Assert.Equal(new[] { "Припой ПОС-61", "0,1", "кг", "", "0" }, cad.Written[0]);
            Assert.Equal("1", cad.Written[1][4]);
        }

        [Fact]
        public void SelectConfCheck_ReturnsAllConfigurationsTickedByDefault()
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Выберите конфигурацию...");
                var button = form?.Controls.OfType<Button>().FirstOrDefault();
                if (button != null)
                {
                    timer.Stop();
                    button.PerformClick();
                }
            };
            timer.Start();

            var select = new SelectConfCheck(new[] { "V1", "V2" });

            Assert.Equal(new[] { "V1", "V2" }, select.configurations);
        }
    }
}

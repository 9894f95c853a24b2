using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using RT_PCB;
using RT_Workspace;

namespace BOM_pcb.PcbBoardSpace
{
    /// <summary>
    /// Placement of one component on the board (mm, degrees); Id is the component's unique id.
    /// </summary>
    class Coordinats
    {
        public string Id;
        public double X;
        public double Y;
        public double Rotation;
        public double Standoff;
        public TV6_Layer Layer;
    }

    /// <summary>
    /// The board of the project: its row in the documents (designation, name, section, file) and
    /// the placements of its components.
    /// </summary>
    class Board
    {
        public string Obozn = "";
        public string Name = "Плата печатная";
        public string Razdel = "Детали";
        public string FileName = "";
        public int LayersCount;
        public double Height;
        public string Outline = "";
        public string CutOut = "";
        public string Drills = "";
        public List<Coordinats> Coordinats = new List<Coordinats>();
    }

    /// <summary>
    /// Reads the board from the project's PCB document: placements from its components
    /// (location in internal units, parameters Layer, Rotation and StandOff), layer count and
    /// thickness (mm) from its parameters "LayersCount" and "Thickness".
    /// </summary>
    class PcbDocument
    {
        private const double UnitsPerMm = 10000 / 0.0254;
        private readonly Board board = new Board();

        public Board Board { get { return board; } }

        public PcbDocument(IDocument document, IProject project)
        {
            board.FileName = Path.GetFileName(document.DM_FullPath());
            board.LayersCount = (int)Number(Parameter(document, "LayersCount"));
            board.Height = Number(Parameter(document, "Thickness"));
            for (int i = 0; i < document.DM_ComponentCount(); i++)
            {
                IComponent component = document.DM_Components(i);
                board.Coordinats.Add(new Coordinats
                {
                    Id = component.DM_UniqueId(),
                    X = Math.Round(component.DM_LocationX() / UnitsPerMm, 3),
                    Y = Math.Round(component.DM_LocationY() / UnitsPerMm, 3),
                    Rotation = Number(Parameter(component, "Rotation")),
                    Standoff = Number(Parameter(component, "StandOff")),
                    Layer = string.Equals(Parameter(component, "Layer"), "Bottom", StringComparison.OrdinalIgnoreCase) ? TV6_Layer.eBottomLayer : TV6_Layer.eTopLayer,
                });
            }
        }

        private static string Parameter(IDMObject owner, string name)
        {
            for (int i = 0; i < owner.DM_ParameterCount(); i++)
            {
                if (owner.DM_Parameters(i).DM_Name() == name)
                {
                    return owner.DM_Parameters(i).DM_Value();
                }
            }
            return "";
        }

        private static double Number(string value)
        {
            double number;
            return double.TryParse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0;
        }
    }
}

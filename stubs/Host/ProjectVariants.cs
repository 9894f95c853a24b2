// Stand-in for the CAD host: project variants (made by plug-ins, kept in memory) and parameter removal of the projects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RT_Workspace;

namespace Melnotro.HostStandIn
{
    public partial class WorkspaceProject
    {
        private readonly List<ProjectVariant> variants = new List<ProjectVariant>();

        public ProjectVariant DM_AddProjectVariant()
        {
            var variant = new ProjectVariant();
            variants.Add(variant);
            return variant;
        }

        public void DM_RemoveProjectVariant(int argIndex)
        {
            variants.RemoveAt(argIndex);
        }

        public void DM_RemoveParameter(int argIndex)
        {
            parameters.Remove(parameters.ElementAt(argIndex).Key);
        }
    }

    /// <summary>A variant without component variations: every component fitted as designed.</summary>
    public class ProjectVariant : IHostObject
    {
        private readonly string uniqueId = Guid.NewGuid().ToString("N");
        private string description = string.Empty;

        public Type[] HostInterfaces => new[] { typeof(IProjectVariant) };

        public string DM_Description() => description;
        public void DM_SetDescription(string argDescription) => description = argDescription;
        public string DM_UniqueId() => uniqueId;
        public int DM_VariationCount() => 0;
        public IComponentVariation DM_Variations(int argI) => throw new ArgumentOutOfRangeException(nameof(argI));
        public int DM_ParameterCount() => 0;
    }

    public partial class DesignComponent
    {
        /// <summary>Placement on a board document: parameters X and Y in mm, in internal units (10000 per mil).</summary>
        public int DM_LocationX() => Units("X");
        public int DM_LocationY() => Units("Y");

        private int Units(string name)
        {
            double mm;
            return double.TryParse(DM_GetStringParameterValue(name), NumberStyles.Float, CultureInfo.InvariantCulture, out mm) ? (int)Math.Round(mm / 0.0254 * 10000) : 0;
        }
    }
}

using System;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;

namespace Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews
{
    /// <summary>
    /// A model of a component (symbol, footprint, simulation model). FilePath and Pattern are
    /// looked up on first read: the library file of the model and the model's name in it.
    /// </summary>
    public class Preview
    {
        public string Guid { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public Lazy<Task<string>> FilePath { get; set; }

        public Lazy<Task<string>> Pattern { get; set; }

        public RevisionInfoDto RevisionInfo { get; set; }
    }

    /// <summary>
    /// A symbol; PartNumber is the part of a multi-part component it shows.
    /// </summary>
    public class SchPreview : Preview
    {
        public int PartNumber { get; set; }

        /// <summary>
        /// A symbol (one part of it) as the host's component service describes it.
        /// </summary>
        public static SchPreview FromEdpData(Melnotro.Edp.Interfaces.ComponentService.Data.PreviewModel model)
        {
            return new SchPreview
            {
                Guid = model.Guid,
                Name = model.Name,
                DisplayName = model.DisplayName,
                Description = model.Description,
                FilePath = model.FilePath,
                Pattern = model.Pattern,
                PartNumber = model.PartNumber
            };
        }
    }

    /// <summary>
    /// A footprint; Index orders the footprints of a component and IsDefault marks the one placed.
    /// </summary>
    public class PcbPreview : Preview
    {
        public bool IsDefault { get; set; }

        public int Index { get; set; }

        /// <summary>
        /// A footprint as the host's component service describes it.
        /// </summary>
        public static PcbPreview FromEdpData(Melnotro.Edp.Interfaces.ComponentService.Data.PreviewModel model)
        {
            return new PcbPreview
            {
                Guid = model.Guid,
                Name = model.Name,
                DisplayName = model.DisplayName,
                Description = model.Description,
                FilePath = model.FilePath,
                Pattern = model.Pattern,
                IsDefault = model.IsDefault
            };
        }
    }

    public class SimPreview : Preview
    {
    }

    /// <summary>
    /// A model shown by name and kind only.
    /// </summary>
    public class OtherModel
    {
        public OtherModelType Type { get; set; }

        public string Name { get; set; }

        public RevisionInfoDto RevisionInfo { get; set; }
    }

    public enum OtherModelType
    {
        Simulation,
        SignalIntegrity,

        SPI = Simulation,
        SI = SignalIntegrity
    }
}

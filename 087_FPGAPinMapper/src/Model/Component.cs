using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using RT_IntegratedLibrary;
using RT_Library;
using Rt_PinInfo.Interfaces;
using RT_Workspace;

namespace FPGA.PinMapper.Model
{
    /// <summary>
    ///     Component that was loaded from PinReport file
    /// </summary>
    public class Component : ModelObject
    {
        /// <summary>
        /// Keyed by PartId, so two parts with the same PartId cannot both be added; the second
        /// AddPart throws.
        /// </summary>
        private readonly Dictionary<int, Part> parts = new Dictionary<int, Part>();

        public Component(PinMapperModel model)
        {
            Model = model;
        }

        public PinMapperModel Model { get; }

        /// <summary>
        ///     Gets or sets the unique identifier.
        /// </summary>
        /// <value>
        ///     The unique identifier.
        /// </value>
        public string UniqueId { get; set; }

        /// <summary>
        ///     Gets or sets the logical designator.
        /// </summary>
        /// <value>
        ///     The logical designator.
        /// </value>
        public string LogicalDesignator { get; set; }

        /// <summary>
        ///     Gets or sets the physical designator.
        /// </summary>
        /// <value>
        ///     Gets or sets the physical designator (1.3).
        /// </value>
        public string PhysicalDesignator { get; set; }

        /// <summary>
        ///     Gets or sets the comment.
        /// </summary>
        /// <value>
        ///     The comment.
        /// </value>
        public string Comment { get; set; }

        /// <summary>
        /// Shows the physical designator alone when both designators match, otherwise both, and
        /// appends the comment when present, e.g. "U1 (U1A) - FPGA".
        /// </summary>
        public override string Caption
        {
            get
            {
                var caption = string.Equals(PhysicalDesignator, LogicalDesignator)
                    ? PhysicalDesignator
                    : $"{PhysicalDesignator} ({LogicalDesignator})";
                if (!string.IsNullOrEmpty(Comment))
                    caption += $" - {Comment}";
                return caption;
            }
        }

        /// <summary>
        ///     Gets or sets the name of the pin report file.
        /// </summary>
        /// <value>
        ///     The name of the pin report file.
        /// </value>
        public string PinReportFile { get; set; }

        public TPinReportFileKind PinReportFileKind { get; set; }

        /// <summary>
        ///     Gets or sets the "Source library name" parameter.
        /// </summary>
        /// <value>
        ///     The name of the source library.
        /// </value>
        public string SourceLibraryName { get; set; }

        public string LibraryIdentifier { get; set; }

        public string DesignItemId { get; set; }
        public string VaultGUID { get; set; }
        public string RevisionGUID { get; set; }

        public IEnumerable<Part> Parts => parts.Values;
        public IEnumerable<Pin> Pins => Parts.SelectMany(part => part.Pins);

        /// <summary>
        /// Throws KeyNotFoundException when no part has this id.
        /// </summary>
        public Part GetPart(int partId)
        {
            return parts[partId];
        }

        /// <summary>
        /// Registers the part under its current PartId and sets its back-reference; changing PartId
        /// afterwards leaves it filed under the old key.
        /// </summary>
        public void AddPart(Part part)
        {
            parts.Add(part.PartId, part);
            part.Component = this;
        }

        /// <summary>
        /// Removal goes by PartId, so the part must still carry the id it was added with.
        /// </summary>
        public void RemovePart(Part part)
        {
            parts.Remove(part.PartId);
            part.Component = null;
        }


        #region Footprints

        /// <summary>
        /// Created on the first AddFootprint; until then Footprints yields an empty sequence.
        /// </summary>
        private List<FootprintInfo> footprints;
        public IEnumerable<FootprintInfo> Footprints => footprints ?? Enumerable.Empty<FootprintInfo>();

        public void AddFootprint(FootprintInfo footprint)
        {
            if (footprints == null)
                footprints = new List<FootprintInfo>();
            footprints.Add(footprint);
        }

        /// <summary>
        /// Throws NullReferenceException if no footprint was ever added.
        /// </summary>
        public void RemoveFootprint(FootprintInfo footprint)
        {
            footprints.Remove(footprint);
        }

        #endregion Footprints
    }

    public class FootprintInfo
    {
        public string UniqueId { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }

        public bool IsCurrent { get; set; }

        public TLibIdentifierKind? LibIdentifierKind { get; set; }
        public string LibraryIdentifier { get; set; }
    }
}

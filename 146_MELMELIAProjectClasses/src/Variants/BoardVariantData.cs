namespace MELMELIA.ProjectClasses.Variants
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MELMELIA.Collections;
    using MELMELIA.Common;
    using MELMELIA.Preamble;


    /// <summary>
    /// The set of all variations applicable to a single variant of a board file.
    /// </summary>
    public class BoardVariantData : IEquatable<BoardVariantData>, IPreambleItem, IHasKey
    {
        /// <summary>
        /// Create an instance to collect the data applicable to a single variant of a board file.
        /// </summary>
        /// <param name="variantName">A name uniquely identifying this instance among all those for the board file.</param>
        /// <param name="bomParameters">Information about how to find or match an external BOM for the board.</param>
        /// <param name="schematicFiles">Information about any external schematics the board has.</param>
        public BoardVariantData(string variantName, BomParameters bomParameters, IEnumerable<SchematicFile> schematicFiles)
        {
            // A null BOM parameter becomes an empty BomParameters, so HasBomData and Equals can
            // read it without a null check.
            BomParameters = bomParameters ?? new BomParameters();

            // ToList gives this instance its own list, so later changes to the caller's sequence
            // are not seen here. A null sequence becomes an empty list, so Count is always safe to
            // read.
            SchematicFiles = schematicFiles?.ToList();
            if (SchematicFiles == null)
            {
                SchematicFiles = new List<SchematicFile>();
            }

            VariantName = variantName;
        }

        /// <summary>
        /// Description of the variant.
        /// For example, 'Lite' or 'UK Edition'.
        /// </summary>
        public string     VariantName      { get; set; }

        /// <summary>
        /// Information about how to find or match the board file's BOM.
        /// </summary>
        public BomParameters BomParameters { get; set; }
        internal bool HasBomData => BomParameters.Sources.Any();

        /// <summary>
        /// Information about any schematics the board has.
        /// </summary>
        public List<SchematicFile> SchematicFiles { get; set; }
        internal bool HasSchematicData => SchematicFiles.Count != 0;


        /// <summary>
        /// The file location of the set of data for this variant within its board file.
        /// </summary>
        public FileLocation Location         { get; set; }


        /// <summary>
        /// The set of changes to the base design of the board, which are applicable to this variant.
        /// </summary>
        public BoardVariationCollection Variations { get; } = new BoardVariationCollection();

        /// <inheritdoc cref="BoardVariationCollection.AddVariation"/>
        public bool AddVariation(Variation variation) => Variations.AddVariation(variation);

        /// <inheritdoc cref="BoardVariationCollection.RemoveVariation"/>
        public bool RemoveVariation(Variation variation) => Variations.RemoveVariation(variation);


        /// <summary>
        /// With no old name, null is passed on as the old name to the connection and
        /// functionally-tested-removed renames.
        /// </summary>
        internal void SetBoardName(String boardName) => RenameBoard(null, boardName);

        internal void RenameBoard(String oldName, String newName)
        {
            // Pin devices take only the new name. Connections and removed variations also get the
            // old name.
            foreach (var cv in Variations.DisconnectPinVariations)   { cv.Pin.Pin.Device.RenameBoard(newName); }
            foreach (var cv in Variations.ConstantPinVariations)     { cv.Pin.PinReference.Device.RenameBoard(newName); }

            foreach (var cv in Variations.ConnectionVariations)      { cv.Connection.RenameBoard(oldName, newName); }

            foreach (var cv in Variations.ConfigurationVariations)   { cv.SetBoardName(newName); }

            foreach (var cv in Variations.FunctionallyTestedRemovedVariations)
                cv.RenameBoard(oldName, newName);
        }


        /// <summary>
        /// Checks run in this order: any variation at all means the variant differs. Next, with no
        /// BOM sources and no schematics, the variant matches whatever the board holds. Only then
        /// are BOM and schematics compared.
        /// </summary>
        internal bool UnmodifiedFromBoard(Board board)
        {
            //Variations can't be applied to the original board.
            if (Variations.Count != 0)
                return false;

            //If there is no specialist data in the variant, it's the same as the original board.
            if (!HasBomData && !HasSchematicData)
                return true;


            // SequenceEqual depends on order, so the same schematics listed in a different order
            // count as a change here, although Equals ignores their order.
            if (!BomParameters.Equals(board.BomInfo) || !SchematicFiles.SequenceEqual(board.Schematics))
                return false;

            return true;
        }

        // --------------------------------
        #region IEquatable
        /// <summary>
        /// Equatable; same name, BOM, Schematics and variations
        /// </summary>
        public bool Equals(BoardVariantData other)
        {
            if (other == null)
                return false;

            // Names are compared ordinally, ignoring case, so 'Lite' matches 'LITE'.
            if (!string.Equals(VariantName, other.VariantName, StringComparison.OrdinalIgnoreCase)) return false;
            if (!BomParameters.Equals(other.BomParameters)) return false;

            // Schematics are compared by count and containment, so order does not matter: [A, B]
            // equals [B, A].
            if (SchematicFiles.Count != other.SchematicFiles.Count)
                return false;
            if (SchematicFiles.Any(s => !other.SchematicFiles.Contains(s)))
                return false;

            if (!Variations.Equals(other.Variations))
                return false;

            return true;
        }

        /// <inheritdoc />
        public override bool Equals(object obj) => Equals(obj as BoardVariantData);

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(VariantName, StringComparer.OrdinalIgnoreCase);
            hashCode.Add(BomParameters);
            hashCode.Add(SchematicFiles.Distinct().Aggregate(0, (h, f) => h ^ (f?.GetHashCode() ?? 0)));
            hashCode.Add(Variations);
            return hashCode.ToHashCode();
        }

        #endregion
        // --------------------------------

        // --------------------------------
        #region IHasKey
        /// <summary>
        /// Return the ListBox id for this Variant
        /// </summary>
        public string Key => VariantName;
        #endregion
        // --------------------------------
    }
}

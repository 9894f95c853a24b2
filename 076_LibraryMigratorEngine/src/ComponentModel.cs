/*
 * Describes one model attached to a component, as copied from the source library in
 * ComponentData.LoadModels. It decides whether a given library file can hold the model by
 * comparing the file path with Location in the way LocationType names.
 */
using LibraryMigrator.Contracts;
using RT_Library;
using System;
using System.IO;

namespace LibraryMigrator.Engine
{
    public class ComponentModel
    {
        public string Name { get; set; }

        public ModelType Type { get; set; }

        public string FilePath { get; set; }

        public string Location { get; set; }

        public TLibIdentifierKind LocationType { get; set; }

        public string DisplayFilePath { get; set; }

        public bool IsVFSFile { get; set; }

        public bool IsDefault { get; set; }

        /// <summary>
        /// LoadModels sets this to a SimulationModelData for simulation models read while a
        /// sub-library handle exists.
        /// </summary>
        public object ExtendedData { get; set; }

        public bool CanBeLocatedInLibrary(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return false;

            // For a path ending in Parts.PcbLib, FullPath compares the whole path,
            // FilenameAndExtension compares Parts.PcbLib, and FilenameNoExtension compares Parts.
            // DBProductID never matches a file path.
            switch(LocationType)
            {
                case TLibIdentifierKind.eLibIdentifierKind_Any:
                    return true;
                case TLibIdentifierKind.eLibIdentifierKind_FullPath:
                    return Utils.IsSameText(Location, filePath);
                case TLibIdentifierKind.eLibIdentifierKind_FilenameAndExtension:
                    return Utils.IsSameText(Location, Path.GetFileName(filePath));
                case TLibIdentifierKind.eLibIdentifierKind_FilenameNoExtension:
                    return Utils.IsSameText(Location, Path.GetFileNameWithoutExtension(filePath));

                case TLibIdentifierKind.eLibIdentifierKind_DBProductID:
                default:
                    return false;
            }
        }
    }
}

using System;

namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Defines repository parsing options.
    /// <remarks>
    /// Total list of BomManager Commandline options:
    ///     -IncludeNotFitted
    ///     -PcbParameters
    ///     -DbParameters
    ///     -DbParametersInVariations
    ///     -CloudParameters
    ///     -DocumentParameters
    ///     -CurrentVariation
    ///     -Variation $Name
    /// </remarks>
    /// </summary>
    public interface IBomRepositoryOptions
    {
        /// <summary>
        ///  Indicates if components with Fitted=No need to be written to file.
        /// </summary>
        bool IncludeNotFitted { get; set; }

        /// <summary>
        /// Indicates if parameters which were written to PCB should be written to file. Typically user parameters, board level parameters, notes, nets to components association<seealso cref="Melnotro.BOM.Repository.IBomRepositoryParameter.Type"/>.
        /// </summary>
        bool IncludePcbParameters { get; set; }

        /// <summary>
        /// Indicates if parameters which were written from DataBase should be written to file. Typically, all parameters that reside in database and not cloud are written.
        /// </summary>
        bool IncludeDbParameters { get; set; }

        /// <summary>
        /// Resolves component in all variations from Vault(s) to get database parameters.
        /// </summary>
        bool IncludeDbParametersInVariations { get; set; }

        /// <summary>
        /// Indicates if parameters which were written from Cloud should be written to file.
        /// </summary>
        bool IncludeCloudParameters { get; set; }

        /// <summary>
        /// Indicates if additional derived parameters like Document.
        /// </summary>
        bool IncludeDocumentParameters { get; set; }

        /// <summary>
        /// Creates BOM file name using current variation applied on the document.
        /// </summary>
        bool UseCurrentVariant { get; set; }

        /// <summary>
        /// Allows to specify variation name manually, shouldn't be used together with <see cref="UseCurrentVariant"/>, adds '-Variation &lt;VariationName&gt;' option to command line
        /// </summary>
        string VariantName { get; set; }
    }
}

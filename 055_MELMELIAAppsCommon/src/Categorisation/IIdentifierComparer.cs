using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Controls.Selectors;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.Categorisation
{
    /// <summary>
    /// A comparer for <see cref="IIdentifier"/> which uses the underlying <see cref="MelmeliaFile"/> to compare.
    /// </summary>
    public static class IIdentifierComparer
    {
        /// <summary>
        /// Orders identifiers by their MelmeliaFile using the default comparer, and maps a null
        /// identifier to a null file.
        /// </summary>
        public static IComparer<IIdentifier> Instance { get; } = (
            DerivedComparer.Create<IIdentifier, MelmeliaFile>(
                x => x?.File,
                Comparer<MelmeliaFile>.Default));
    }
}

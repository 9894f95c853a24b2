using System.Collections.Generic;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Options;
using Melnotro.ActiveBOM.Solutions;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;

namespace Melnotro.ActiveBOM
{
    /// <summary>
    /// A BOM manager that keeps its catalog and options in an Active BOM document.
    /// </summary>
    public interface IActiveBomManager : IBomManager, ICopyable<IActiveBomManager>
    {
        new IActiveBomCatalog Catalog { get; }
        new IActiveBomManagerOptions Options { get; }
        void LoadDocument();
        void LoadDocument(string fileName);
        void SaveDocument();
        void SaveDocument(string fileName);
        IEnumerable<IPrioritySolution> GetPrioritySolutions(IActiveBomCatalogItem catalogItem);
        bool ImportRanksFromDocument(string fileName, out uint solutionRanksImported, out uint partChoicePrioritiesImported);
    }

    public static class ActiveBomManagerExtensions
    {
        public static bool IsActiveBom(this IBomManager manager)
        {
            return manager is IActiveBomManager;
        }

        public static IActiveBomManager AsActiveBom(this IBomManager manager)
        {
            return (IActiveBomManager)manager;
        }

        public static IActiveBomCatalogItem AsActiveBom(this IBomCatalogItem catalogItem)
        {
            return (IActiveBomCatalogItem)catalogItem;
        }
    }
}

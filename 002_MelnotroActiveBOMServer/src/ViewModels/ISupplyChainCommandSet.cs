/*
 * Groups supply chain commands: reset and automatic ranking act on item collections, manual
 * solutions act on one item, and PCL editing runs asynchronously.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public interface ISupplyChainCommandSet
    {
        ICommand<IEnumerable<BomItem>> ResetSupplyChainCommand { get; }
        ICommand<IEnumerable<BomItem>> SetRanksAutomaticallyCommand { get; }
        ICommand<BomItem> AddManualSolutionCommand { get; }
        ICommand<BomItem> CreateManualSolutionCommand { get; }
        AsyncCommand<BomItem> CreateOrEditPclCommand { get; }
    }
}

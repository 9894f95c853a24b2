/*
 * Presents an assembly part in the tree and orders its children by part kind before name.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Helpers;
using RT_MBA.Types;
using System;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree {
    public class AssemblyViewModel : PartViewModelBase {
        private TMBAPartType[] partTypeOrder = new[] { TMBAPartType.Board, TMBAPartType.MBA, TMBAPartType.STEP };

        public AssemblyViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel)
            : base(parentTreeViewModel, dataModel) {
        }

        public AssemblyViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel, string captionOverride)
            : base(parentTreeViewModel, dataModel, captionOverride) {
        }

        /// <summary>
        /// Children that are not parts sort first. Parts follow in the order Board, MBA, STEP, and
        /// ties fall back to an alphanumeric caption compare. A part type missing from the order
        /// array gets index -1 and so sorts before boards.
        /// </summary>
        protected override int CompareChildren(IAssemblyTreeItemViewModel item1, IAssemblyTreeItemViewModel item2) {
            var a = item1.DataObject as IPartDataObject;
            var b = item2.DataObject as IPartDataObject;
            if (a == null && b == null) return 0;
            if (a == null) return -1;
            if (b == null) return 1;
            var result = Array.IndexOf(partTypeOrder, a.PartType).CompareTo(Array.IndexOf(partTypeOrder, b.PartType));
            if (result == 0) result = AlphanumComparer.AlphanumCompare(item1.Caption, item2.Caption);
            return result;
        }
    }
}

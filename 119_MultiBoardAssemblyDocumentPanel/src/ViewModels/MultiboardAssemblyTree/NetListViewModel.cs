/*
 * Fixed "Nets" node that always reports visible and ignores any visibility value set on it. Its
 * children are sorted with net classes first and all other items after them; within each of these
 * two bands the order comes from an alphanumeric comparison of captions.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Helpers;
using RT_MBA.DataModel;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public class NetListViewModel : AssemblyTreeItemViewModelBase
    {
        public NetListViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel) 
            : base(parentTreeViewModel, dataModel)
        {
        }

        public override string Caption
        {
            get { return "Nets"; }
        }

        public override bool IsVisible
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        public override void UpdateObjectState(IMBA_CoreObjectDataModel source)
        {
            base.UpdateObjectState(source);
            // After the base update, the node's data object is left with Guid.Empty as its
            // SourceId.
            DataObject.SourceId = System.Guid.Empty;
        }

        protected override int CompareChildren(IAssemblyTreeItemViewModel item1, IAssemblyTreeItemViewModel item2)
        {
            // Net classes score 0 and everything else 1, so a net class sorts before any other
            // child whatever its caption.
            var score1 = item1 is NetClassViewModel ? 0 : 1;
            var score2 = item2 is NetClassViewModel ? 0 : 1;

            var result = score1.CompareTo(score2);

            if (result == 0)
            {
                // Ties within the same score are ordered by AlphanumComparer.AlphanumCompare on
                // the two captions.
                result = AlphanumComparer.AlphanumCompare(item1.Caption, item2.Caption);
            }

            return result;
        }
    }
}

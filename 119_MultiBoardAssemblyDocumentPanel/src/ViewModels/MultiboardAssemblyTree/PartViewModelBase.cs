/*
 * Common base for part nodes. The caption is either a fixed override or is built from the
 * designator, title and file name of the part data object, with the hidden suffix added.
 * UpdateObjectState copies the designator, title and document path from the core part model into
 * the PartDataObject, and the next caption read uses them.
 */
using System.Text;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Helpers;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree;
using MultiBoardAssembly.DocumentPanel.ViewModels;
using RT_MBA.DataModel;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public class PartViewModelBase : AssemblyTreeItemViewModelBase
    {
        /// <summary>
        /// Null or empty means the caption is built from part data; any other text replaces the
        /// built caption completely.
        /// </summary>
        private string captionOverride = null;

        public PartViewModelBase(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel) 
            : base(parentTreeViewModel, dataModel)
        {
        }

        public PartViewModelBase(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel, string captionOverride)
            : base(parentTreeViewModel, dataModel)
        {
            this.captionOverride = captionOverride;
        }

        public override string Caption
        {
            get
            {
                if (string.IsNullOrEmpty(captionOverride))
                {
                    var partData = DataObject as IPartDataObject;
                    var stringBuilder = new StringBuilder();

                    // For example, designator "J1", title "Connector" and a file named conn.step
                    // give "J1 – Connector (conn.step)".
                    if (!string.IsNullOrWhiteSpace(partData?.Designator))
                    {
                        stringBuilder.Append(partData.Designator);
                    }

                    if (!string.IsNullOrWhiteSpace(partData?.Title))
                    {
                        // The dash separator is added only when a designator has already been
                        // written.
                        if (stringBuilder.Length > 0)
                        {
                            stringBuilder.Append(" – ");
                        }

                        stringBuilder.Append(partData.Title);
                    }

                    // The file name goes in parentheses after other text; if both designator and
                    // title are blank, the bare file name is the whole caption.
                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder.AppendFormat(" ({0})", System.IO.Path.GetFileName(partData?.PartFileName));
                    }
                    else
                    {
                        stringBuilder.Append(System.IO.Path.GetFileName(partData?.PartFileName));
                    }

                    // The hidden suffix applies only to the built caption, never to an override.
                    if (!IsVisible)
                    {
                        stringBuilder.Append(HiddenItemSuffix);
                    }

                    return stringBuilder.ToString();
                }
                else
                {
                    return captionOverride;
                }
            }

            set
            {
                // Setting null or an empty string goes back to the built caption; the notification
                // fires only when the value actually changes.
                if (captionOverride != value)
                {
                    captionOverride = value;
                    OnPropertyChanged("Caption");
                }
            }
        }

        public override void UpdateObjectState(IMBA_CoreObjectDataModel source)
        {
            base.UpdateObjectState(source);
            var part = source as IMBA_PartDataModel;
            // Sources that are not part models leave the designator, title and file name unchanged
            // after the base update.
            if (part == null)
            {
                return;
            }
            var partDataObject = DataObject as PartDataObject;
            partDataObject.Designator = part.GetECOProperties().GetDesignator();
            partDataObject.Title = part.GetTitle();
            partDataObject.PartFileName = part.GetDocumentPath();
        }
    }
}

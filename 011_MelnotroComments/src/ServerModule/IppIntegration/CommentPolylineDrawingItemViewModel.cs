/*
 * View model that shows a freehand polyline drawing in the interactive properties panel.
 * DataObjectType ties it to CommentPolylineDrawingItemDataObject. Color and LineSize are read from
 * and written to the bound data objects by property name, falling back to defaults when none are
 * bound. Delete, undo and redo are relay commands forwarded to the first bound data object. After
 * any of them runs, and after every reload, all three commands have their can-execute state raised
 * again. This matters because one action can change whether the others are available, such as undo
 * making redo possible.
 */
using System;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Designer.InteractiveProperties.Views;
using Rt_Comments.Interfaces;

namespace Melnotro.Comments.ServerModule.IppIntegration
{
	public class CommentPolylineDrawingItemViewModel : StrictlyTypedViewModel
	{
        public override Type DataObjectType => typeof(CommentPolylineDrawingItemDataObject);

        [ViewGeneratorIgnore]
        public override string DataObjectTypeDisplayName => "Freehand Drawing";

        /// <summary>
        /// LineSize is the property that receives focus by default.
        /// </summary>
        [ViewGeneratorIgnore]
        public override string DefaultFocusedPropertyName => nameof(LineSize);

        public uint Color
        {
            get
            {
                // Without bound data objects the getter returns 0 instead of reading a property
                // value.
                if (this.DataObjectsInternal != null)
                {
                    // The value is cast directly to uint, so the data object property must hold a
                    // uint.
                    return (uint)this.GetDataObjectPropertyValue(nameof(Color));
                }

                return 0u;
            }
            set
            {
                // The value is written to the data objects first, then change is raised so
                // bindings read the updated value back.
                this.SetDataObjectPropertyValue(nameof(Color), value);
                this.OnPropertyChanged(nameof(Color));
            }
        }

        public TDrawingLineSize LineSize
        {
            get
            {
                if (this.DataObjectsInternal != null)
                {
                    return (TDrawingLineSize)this.GetDataObjectPropertyValue(nameof(LineSize));
                }

                // Falls back to the enum's default when nothing is bound.
                return default(TDrawingLineSize);
            }
            set
            {
                this.SetDataObjectPropertyValue(nameof(LineSize), value);
                this.OnPropertyChanged(nameof(LineSize));
            }
        }
        protected override void OnReload()
        {
            base.OnReload();
            // Command availability depends on the freshly loaded data, so every command is
            // re-evaluated here.
            this.RaiseCanExecuteChanged();
        }

        private void RaiseCanExecuteChanged()
        {
            this.DeleteDrawingCommand.RaiseCanExecuteChanged();
            this.UndoAddLineCommand.RaiseCanExecuteChanged();
            this.RedoAddLineCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Only the first bound data object is used. The result is null when none is bound or when
        /// it is a different type, and then every command is disabled.
        /// </summary>
        private CommentPolylineDrawingItemDataObject DataObject => this.DataObjectsInternal?.FirstOrDefault() as CommentPolylineDrawingItemDataObject;

        #region DeleteDrawingCommand
        private RelayCommand<object> deleteDrawingCommand;

        /// <summary>
        /// Gets the command 'Delete Drawing'.
        /// </summary>
        public RelayCommand<object> DeleteDrawingCommand => this.deleteDrawingCommand ??= new RelayCommand<object>(this.DeleteDrawing, this.CanDeleteDrawing);

        private void DeleteDrawing(object obj)
        {
            this.DataObject?.RemoveDrawingItems();

            // Removing drawings can change undo and redo availability too, so all three commands
            // are refreshed.
            this.RaiseCanExecuteChanged();
        }

        private bool CanDeleteDrawing(object obj)
        {
            return this.DataObject?.CanRemoveDrawingItems() ?? false;
        }

        #endregion

        #region UndoAddLineCommand
        private RelayCommand<object> undoAddLineCommand;

        /// <summary>
        /// Gets the command 'Undo add line'.
        /// </summary>
        public RelayCommand<object> UndoAddLineCommand => this.undoAddLineCommand ??= new RelayCommand<object>(this.UndoAddLine, this.CanUndoAddLine);

        private void UndoAddLine(object obj)
        {
            this.DataObject?.Undo();

            // Undoing a line can enable redo and change delete, so all commands are refreshed.
            this.RaiseCanExecuteChanged();
        }

        private bool CanUndoAddLine(object obj)
        {
            return this.DataObject?.CanUndo() ?? false;
        }

        #endregion

        #region RedoAddLineCommand
        private RelayCommand<object> redoAddLineCommand;

        /// <summary>
        /// Gets the command 'Redo add line'.
        /// </summary>
        public RelayCommand<object> RedoAddLineCommand => this.redoAddLineCommand ??= new RelayCommand<object>(this.RedoAddLine, this.CanRedoAddLine);

        private void RedoAddLine(object obj)
        {
            this.DataObject?.Redo();

            // Redo refreshes every command for the same reason.
            this.RaiseCanExecuteChanged();
        }

        private bool CanRedoAddLine(object obj)
        {
            return this.DataObject?.CanRedo() ?? false;
        }

        #endregion
    }
}

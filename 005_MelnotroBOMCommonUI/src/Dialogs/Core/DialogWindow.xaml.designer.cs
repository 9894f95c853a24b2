#pragma warning disable 1591

namespace Melnotro.BOM.Common.UI.Dialogs.Core {
    
    
    /// <summary>
    /// DialogWindow
    /// </summary>
    public partial class DialogWindow : Melnotro.Controls.Wpf.Window, System.Windows.Markup.IComponentConnector {
        
        
        #line 14 "..\..\..\..\BomViewCommon\Dialogs\Core\DialogWindow.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ContentPresenter Presenter;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Melnotro.BOM.Common.UI;component/dialogs/core/dialogwindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\BomViewCommon\Dialogs\Core\DialogWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            
            #line 10 "..\..\..\..\BomViewCommon\Dialogs\Core\DialogWindow.xaml"
            ((Melnotro.BOM.Common.UI.Dialogs.Core.DialogWindow)(target)).IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.DialogWindow_OnIsVisibleChanged);
            
            #line default
            #line hidden
            
            #line 11 "..\..\..\..\BomViewCommon\Dialogs\Core\DialogWindow.xaml"
            ((Melnotro.BOM.Common.UI.Dialogs.Core.DialogWindow)(target)).Closed += new System.EventHandler(this.DialogWindow_OnClosed);
            
            #line default
            #line hidden
            return;
            case 2:
            this.Presenter = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591

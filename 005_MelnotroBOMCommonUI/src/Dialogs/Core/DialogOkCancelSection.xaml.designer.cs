#pragma warning disable 1591

namespace Melnotro.BOM.Common.UI.Dialogs.Core {
    
    
    /// <summary>
    /// DialogOkCancelSection
    /// </summary>
    public partial class DialogOkCancelSection : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 9 "..\..\..\Dialogs\Core\DialogOkCancelSection.xaml"
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Melnotro.BOM.Common.UI.Dialogs.Core.DialogOkCancelSection ThisControl;
        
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
            System.Uri resourceLocater = new System.Uri("/Melnotro.BOM.Common.UI;component/dialogs/core/dialogokcancelsection.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\Dialogs\Core\DialogOkCancelSection.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            if (connectionId == 1) {
                this.ThisControl = ((Melnotro.BOM.Common.UI.Dialogs.Core.DialogOkCancelSection)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591

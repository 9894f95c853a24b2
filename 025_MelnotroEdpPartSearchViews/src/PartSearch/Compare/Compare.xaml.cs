/*
 * Code-behind whose constructor only calls InitializeComponent to build the layout declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.PartSearch.Compare.ViewModels;
using DevExpress.Xpf.Grid;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Compare
{
   public partial class Compare
   {
      public Compare()
      {
         InitializeComponent();
      }
   }
}

/*
 * Code-behind that does nothing beyond loading its XAML layout in the constructor via
 * InitializeComponent.
 */
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Alternatives
{
   using System.Windows;
   using System.Windows.Controls;

   public partial class PartAlternatives
   {
      public PartAlternatives()
      {
         InitializeComponent();
      }
   }
}

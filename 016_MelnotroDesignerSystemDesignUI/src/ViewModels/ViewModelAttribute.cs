using System;
using Melnotro.Designer.SystemDesign.Services.DialogDirector;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    /// <summary>
    /// ViewModel <see cref="System.ComponentModel.Composition.ExportAttribute"/>.
    /// </summary>
    [System.ComponentModel.Composition.MetadataAttribute]
    [AttributeUsage(System.AttributeTargets.Class)]
    public class ViewModelAttribute : System.ComponentModel.Composition.ExportAttribute
    {
        /// <summary>
        /// Create <see cref="ViewModelAttribute"/>.
        /// </summary>
        /// <param name="dialogType">Dialog type.</param>
        public ViewModelAttribute(DialogType dialogType): base(GetContractByType(dialogType), typeof(IViewModel))
        {
        }

        /// <summary>
        /// Create <see cref="ViewModelAttribute"/>.
        /// </summary>
        /// <param name="popupType">Dialog type.</param>
        public ViewModelAttribute(PopupType popupType) : base(GetContractByType(popupType), typeof(IViewModel))
        {
        }

        /// <summary>
        /// Gets contract by type.
        /// </summary>
        public static string GetContractByType(DialogType itemType)
        {
            // The contract is the enum member name plus "ViewModel", so renaming an enum member
            // changes the contract that its export is matched by.
            return GetContractByTypeImpl(itemType.ToString());
        }

        static string GetContractByTypeImpl(string itemType)
        {
            // A DialogType and a PopupType member that share a name produce the same contract
            // string, so their exports would collide.
            return itemType + "ViewModel";
        }

        /// <summary>
        /// Gets contract by type.
        /// </summary>
        public static string GetContractByType(PopupType itemType)
        {
            return GetContractByTypeImpl(itemType.ToString());
        }
    }
}

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MELMELIA.Controls.Validation
{
    /// <summary>A model with checks of its own, beyond its data annotations.</summary>
    public interface IValidate
    {
        /// <summary>Adds a result for each problem found.</summary>
        void Validate(List<ValidationResult> results);
    }
}

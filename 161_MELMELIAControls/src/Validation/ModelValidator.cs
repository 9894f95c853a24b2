using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MELMELIA.Controls.Validation
{
    public static class ModelValidator
    {
        /// <summary>
        /// Validate a model object and display information about validation failures in the GUI
        /// </summary>
        /// <param name="model">The object to validate against data annotations</param>
        /// <param name="view">The view containing the model - this will be made to display tooltips</param>
        /// /// <returns>A list of results. Empty if the object is valid</returns>
        public static List<ValidationResult> ValidateModel(object model, IDisplayValidationErrors view)
        {
            // Old errors are cleared first so fields that are now valid lose stale messages.
            view.ClearErrors();
            var results = ValidateModel(model);
            SetValidationErrors(results, view);
            return results;
        }

        /// <summary>
        /// Validate a model object and return detailed informaion about the result
        /// </summary>
        /// <param name="model">The object to validate against data annotations</param>
        /// <returns>A list of results. Emppty if the object is valid</returns>
        public static List<ValidationResult> ValidateModel(object model)
        {
            // ValidationContext throws on a null model.
            var validationContext = new ValidationContext(model, serviceProvider: null, items: null);
            var results = new List<ValidationResult>();

            // The return value is ignored because results carries the outcome. IValidate then
            // appends its own results even when annotation checks already failed.
            Validator.TryValidateObject(model, validationContext, results, validateAllProperties: true);
            IValidate p = model as IValidate;
            p?.Validate(results);
            return results;
        }

        private static void SetValidationErrors(List<ValidationResult> results, IDisplayValidationErrors view)
        {
            foreach (var result in results)
            {
                if (result is ListValidationResult)
                {
                    // The error information in a ListValidationResult refers to the items
                    // in the list. In the GUI, the error should actually be shown for the
                    // control containing the entire list.
                    // To solve this problem, map this type and switch around the context and
                    // the member names to set the correct error in the GUI
                    var listResult = (ListValidationResult)result;

                    foreach (var memberName in listResult.MemberNames)
                    {
                        // The item member's name goes in as the description.
                        view.SetError(listResult.Context.MemberName, listResult.ErrorMessage, memberName);
                    }
                }
                else
                {
                    foreach (var memberName in result.MemberNames)
                    {
                        // Results without member names are returned but never shown in the view.
                        view.SetError(memberName, result.ErrorMessage, description: null);
                    }
                }
            }
        }
    }
}

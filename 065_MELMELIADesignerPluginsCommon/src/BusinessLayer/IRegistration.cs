/*
 * Reports whether registration is required and exposes a company name. It submits registration
 * details, returning success and an error message through out parameters.
 */
using System;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer {
    public interface IRegistration {
        bool IsRegistrationRequired();
        string CompanyName { get; }

        void SubmitDetails(IProgress<Progress> progress, RegistrationDetails details, out bool success, out string errorMessage);
    }
}

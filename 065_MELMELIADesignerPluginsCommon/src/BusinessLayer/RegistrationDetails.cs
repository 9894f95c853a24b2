/*
 * Holds the registration form fields, set together by the constructor and read by
 * RegistrationBase.SubmitDetails.
 */
namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    public class RegistrationDetails
    {
        public string Title;
        public string GivenName;
        public string FamilyName;
        public string Job;
        public string CompanyEmail;
        public string CompanyWebsite;
        public string Telephone;
        public string Country;
        /// <summary>
        /// Sent as its ToString() text and written to the registry after a successful submission,
        /// where its presence marks registration as done.
        /// </summary>
        public bool PrivacyPolicy2;

        public RegistrationDetails(string title, string givenName, string familyName, string job,
            string companyEmail, string companyWebsite, string telephone, string country,
            bool privacyPolicy2)
        {
            Title = title;
            GivenName = givenName;
            FamilyName = familyName;
            Job = job;
            CompanyEmail = companyEmail;
            CompanyWebsite = companyWebsite;
            Telephone = telephone;
            Country = country;
            PrivacyPolicy2 = privacyPolicy2;
        }
    }
}

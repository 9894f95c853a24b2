/*
 * Posts a user's registration details to an address given by a subclass and records success under
 * a per-user registry key. IsRegistrationRequired consults the subclass flag and that key.
 * SubmitDetails sends the form fields, reports progress, and on an "ok" reply writes the registry
 * value that makes later IsRegistrationRequired calls return false.
 */
using Microsoft.Win32;
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    public abstract class RegistrationBase : IRegistration
    {
        protected abstract bool DesignerRegistrationRequired { get; }
        protected abstract string RegistryKey { get; }
        protected abstract string RegisterAddress { get; }

        public abstract string CompanyName { get; }

        public bool IsRegistrationRequired()
        {
            // Registration is asked for only when the subclass requires it and no earlier
            // submission is recorded.
            if (!DesignerRegistrationRequired || CheckAlreadySubmitted())
                return false;

            return true;
        }

        public void SubmitDetails(IProgress<Progress> progress, RegistrationDetails details, out bool success, out string errorMessage)
        {
            success = false;
            errorMessage = null;

            progress.Report(new Progress("Submitting details...", 0));

            using (WebClient wc = new WebClient())
            {
                var collection = new NameValueCollection()
                {
                    {"title", details.Title},
                    {"givenName", details.GivenName},
                    {"familyName", details.FamilyName},
                    {"job", details.Job},
                    {"companyEmail", details.CompanyEmail},
                    {"companyWebsite", details.CompanyWebsite},
                    {"telephone", details.Telephone},
                    {"country", details.Country},
                    {"privacyPolicy2", details.PrivacyPolicy2.ToString()}
                };

                try
                {
                    var response = wc.UploadValues(RegisterAddress, "POST", collection);
                    // Progress steps from 0 to 0.3 after the upload and to 0.6 after decoding,
                    // then ends with Complete or Fail.
                    progress.Report(new Progress("Submitting details...", 0.3M));

                    var responseString = Encoding.UTF8.GetString(response);
                    progress.Report(new Progress("Submitting details...", 0.6M));

                    // Any reply starting with "ok" counts as success. Any other reply text, with
                    // trailing whitespace removed, becomes the error message.
                    if (responseString.StartsWith("ok"))
                    {
                        success = true;
                        SaveRegistrationDetails(details);
                        progress.Report(Progress.Complete);
                    }
                    else
                    {
                        errorMessage = responseString.TrimEnd();
                        progress.Report(Progress.Fail);
                    }
                }
                catch (Exception)
                {
                    // Any exception inside the try ends with this fixed message instead of the
                    // exception's own text.
                    errorMessage = "Unable to communicate with the MELMELIA server.";
                    progress.Report(Progress.Fail);
                }
            }
        }

        private bool CheckAlreadySubmitted()
        {
            // Returns true only when the key exists and holds a PrivacyPolicy2 value. The presence
            // of the value decides, not what it holds, and any read error counts as not submitted.
            RegistryKey regKey = null;
            try
            {
                regKey = Registry.CurrentUser.OpenSubKey(RegistryKey);
                if (regKey == null)
                    return false;

                var privacyPolicy2 = (string) regKey.GetValue("PrivacyPolicy2", null);
                if (privacyPolicy2 != null)
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                regKey?.Close();
            }

            return false;
        }

        private void SaveRegistrationDetails(RegistrationDetails details)
        {
            RegistryKey regKey = null;
            try
            {
                regKey = Registry.CurrentUser.CreateSubKey(RegistryKey);
                // RegistryKey.SetValue stores a bool as its string form, so CheckAlreadySubmitted
                // reads it back as a string.
                regKey.SetValue("PrivacyPolicy2", details.PrivacyPolicy2);
            }
            finally
            {
                regKey?.Close();
            }
        }
    }
}

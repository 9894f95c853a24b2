/*
 * Opens one learn-more page, passing a tracking tag that depends on where it was opened from; the
 * two named helpers each pass a fixed tag.
 */
using Melnotro.Dxp.Interfaces;

namespace Melnotro.ActiveBOM.Server.Exposure
{
    public static class A365Exposure
    {
        public static void OpenLearnMorePage(string utmTag)
        {
            DXP.Utils.OpenA365LearnMorePage("component-libraries#bom", utmTag);
        }

        public static void OpenSolutionsLearnMorePage()
        {
            OpenLearnMorePage(utmTag: "bom-document");
        }

        public static void OpenBomChecksLearnMorePage()
        {
            OpenLearnMorePage(utmTag: "bom-checks");
        }
    }
}

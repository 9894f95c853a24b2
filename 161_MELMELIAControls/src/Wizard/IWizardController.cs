using System;

namespace MELMELIA.Controls.Wizard
{
    /// <summary>Steps a <see cref="WizardDialog"/> through its pages.</summary>
    public interface IWizardController : IDisposable
    {
        event EventHandler CurrentPageStateUpdated;

        bool AtStart { get; }

        bool AtEnd { get; }

        /// <summary>The smallest size that fits every page.</summary>
        WizardSizeCalculator SizeCalculator { get; }

        IWizardPage Start();

        IWizardPage Next();

        IWizardPage Back();

        bool Finish();

        void Cancel();
    }
}

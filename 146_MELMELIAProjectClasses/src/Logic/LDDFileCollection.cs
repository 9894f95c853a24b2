/*
 * Keeps LDDFile objects keyed by file name and passes error and warning observers down to them.
 * Adding a file runs its device type checks and then attaches every observer registered so far.
 * Removing a file clears its errors only when the removal succeeds.
 */
using System;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses.Logic
{
    public class LDDFileCollection : FilenameKeyCollection<LDDFile>, IErrorAndWarningObservable
    {
        public override void Add(LDDFile item)
        {
            if (item == null)
            {
                throw new ArgumentNullException($"{nameof(item)} cannot be null");
            }

            base.Add(item);
            // Checks run only after base.Add succeeds, so a rejected add triggers no checks.
            item.CheckAllLogicDeviceTypes();
            this.m_observers.AttachAllTo(item);
        }

        public override bool RemoveKey(string lddFilename)
        {
            // A lookup that yields null returns false at once, without calling the base removal.
            LDDFile item = base[lddFilename];
            if (item == null)
            {
                return false;
            }

            bool retVal = base.RemoveKey(lddFilename);
            if (retVal)
            {
                item.ClearErrors();
            }

            return retVal;
        }

        public bool TryGetValue(MelmeliaFile key, out LDDFile value)
        {
            // A MelmeliaFile is reduced to its ProjectFileName before the string-keyed base
            // lookup.
            return base.TryGetValue(key.ProjectFileName, out value);
        }

        public bool ContainsKey(MelmeliaFile key)
        {
            return base.ContainsKey(key.ProjectFileName);
        }

        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();

        /// <summary>
        /// Constructor.
        /// </summary>
        public LDDFileCollection()
        {
        }

        /// <summary>
        /// The observer is attached to every current file and stored so that files added later
        /// receive it in Add.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            foreach (LDDFile item in this)
            {
                item.Attach(observer);
            }

            return this.m_observers.Add(observer);
        }
    }
}

/*
 * Holds at most one error for each variation key and passes every addition and removal on to
 * attached observers. A new observer first receives all errors already stored.
 */
using System.Collections;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses.Variants
{
    public class InvalidVariationErrorCollection : IErrorAndWarningObservable, IEnumerable<Error>
    {
        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
        /// <summary>
        /// The key comes from GenerateKey, so variations with the same element key share one entry.
        /// </summary>
        private readonly Dictionary<string, Error> m_invalidVariations = new Dictionary<string, Error>();

        public void AddError(Variation variation, Error error)
        {
            string hash = GenerateKey(variation);

            // A second error for an existing key is ignored: the first error is kept and observers
            // are not told again.
            if (!m_invalidVariations.ContainsKey(hash))
            {
                m_invalidVariations.Add(hash, error);
                m_observers.AddError(error);
            }
        }

        public void RemoveError(Variation variation)
        {
            string hash = GenerateKey(variation);

            // Looks the error up by key so that observers are told to remove the same Error
            // instance they were given.
            if (m_invalidVariations.TryGetValue(hash, out Error error))
            {
                m_invalidVariations.Remove(hash);
                m_observers.RemoveError(error);
            }
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            // Replays the stored errors only when the observer is newly added, so an observer that
            // is already attached does not get them twice.
            if (m_observers.Add(observer))
            {
                foreach (var error in m_invalidVariations.Values)
                {
                    observer.AddError(error);
                }

                return true;
            }

            return false;
        }

        public IEnumerator<Error> GetEnumerator() => m_invalidVariations.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// The prefixes separate kinds whose ElementKey has the same "Board.Reference" form. For
        /// example, a JTAG device variation and a removed-device variation for "B1.U3" become
        /// "(JD)B1.U3" and "(F)B1.U3".
        /// </summary>
        private static string GenerateKey(Variation variation)
        {
            string eKey;
            switch (variation)
            {
                case DeviceVariation<JtagDeviceBase> _:
                    eKey = "(JD)" + variation.ElementKey;
                    break;
                case FunctionallyTestedRemovedVariation _:
                    eKey = "(F)" + variation.ElementKey;
                    break;
                default:
                    eKey = variation.ElementKey;
                    break;
            }

            return eKey;
        }
    }
}

/*
 * Keeps PDD files keyed by filename and tracks at most one error per file, passing error changes
 * on to attached observers. Add replaces any file with the same converted key, wires the existing
 * observers to the new file and records its parse error. AddError and ClearError keep m_errors and
 * the observers in step. Attach brings a new observer up to date with every file and every stored
 * error.
 */
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses
{
    public class PDDFileCollection : FilenameKeyCollection<PDDFile>, IErrorAndWarningObservable
    {
        private readonly SortedList<string, Error> m_errors = new SortedList<string, Error>();
        
        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
        
        public override void Add(PDDFile item)
        {
            string key = ConvertKey(item.Key);
            // A file under the same converted key is removed first, which also withdraws its
            // recorded error from the observers.
            if (ContainsKey(key))
            {
                RemoveKey(key);
            }
            base.Add(item);
            m_observers.AttachAllTo(item);
            // Clears any error still held under the key, such as one added through AddError while
            // no file was present.
            ClearError(key);
            if (item.ParseError != null)
            {
                Error e = item.ParseError;
                AddError(key, e);
            }
        }

        public override bool RemoveKey(string pddFilename)
        {
            PDDFile file = this[pddFilename];
            if (file == null)
            {
                return false;
            }
            
            ClearError(pddFilename);
            return base.RemoveKey(pddFilename);
        }

        public void AddError(string pddFilename, Error e)
        {
            string fileKey = ConvertKey(pddFilename);
            if (m_errors.ContainsKey(fileKey))
            {
                // The old error is withdrawn from observers before the replacement is stored, so
                // observers hold one error per file.
                m_observers.RemoveError(m_errors[fileKey]);
                m_errors[fileKey] = e;
            }
            else
            {
                m_errors.Add(fileKey, e);
            }
            
            m_observers.AddError(e);
        }

        public void ClearError(string pddFilename)
        {
            string fileKey = ConvertKey(pddFilename);
            if (m_errors.ContainsKey(fileKey))
            {
                m_observers.RemoveError(m_errors[fileKey]);
                m_errors.Remove(fileKey);
            }
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            // Only a newly added observer is wired up. When m_observers.Add rejects it, nothing is
            // sent and false is returned.
            if (m_observers.Add(observer))
            {
                foreach (PDDFile file in this)
                {
                    file.Attach(observer);
                }

                // m_errors is a SortedList, so stored errors are replayed in key order.
                foreach (var kvp in m_errors)
                {
                    observer.AddError(kvp.Value);
                }

                return true;
            }

            return false;
        }
    }
}

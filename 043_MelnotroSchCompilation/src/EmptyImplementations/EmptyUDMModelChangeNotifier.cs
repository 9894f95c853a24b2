/*
 * An IUDMModelChangeNotifier whose two Notify overloads ignore all their arguments and do nothing.
 * One overload takes lists of added, updated and removed objects; the other takes a flattened
 * document with a violation manager.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Interfaces.Core;
using Melnotro.Sch.Interfaces.Verification;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.EmptyImplementations
{
    public class EmptyUDMModelChangeNotifier : IUDMModelChangeNotifier
    {
        public void Notify(string projectPath, int version, List<IDMObject> added, List<IDMObject> updated, List<IntPtr> removed)
        {
        }

        public void Notify(string projectPath, int version, IDocument flattenedDocument, IViolationManager violationManager)
        {
        }
    }
}

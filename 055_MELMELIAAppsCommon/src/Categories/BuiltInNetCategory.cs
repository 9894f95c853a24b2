/*
 * Built-in net category defined by a display name and a NetDescriptor predicate, naming each net
 * with ToString(false).
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.Categories
{
    public class BuiltInNetCategory : BuiltInCategory<NetDescriptor>
    {
        public BuiltInNetCategory(string displayName, Predicate<NetDescriptor> filterMatcher) : base(displayName, filterMatcher)
        { }

        protected override string GetElementName(NetDescriptor element)
        {
            return element.ToString(false);
        }
    }
}

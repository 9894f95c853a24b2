/*
 * Observable description of one enumeration value; every settable field raises a change
 * notification through SetAndNotify.
 */
using System;

using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Globalization;

using Melnotro.ExtensibleLibraries.Service;



namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    internal class DSEnumValue : ObservableObject, IEnumValue
    {
        private Object valueObj;
        private LString displayName;
        private LString description;
        private Int32 defaultOrdering;

        public Object Value
        {
            get => valueObj;
            set => SetAndNotify(ref valueObj, value);
        }

        public LString DisplayName
        {
            get => displayName;
            set => SetAndNotify(ref displayName, value);
        }

        public LString Description
        {
            get => description;
            set => SetAndNotify(ref description, value);
        }

        public Int32 DefaultOrdering
        {
            get => defaultOrdering;
            set => SetAndNotify(ref defaultOrdering, value);
        }



        /// <summary>
        /// Shows the display name when it converts to a non-empty string, otherwise the raw Value;
        /// for example, a value 3 with no display name is shown as 3.
        /// </summary>
        public Object DisplayValue => String.IsNullOrEmpty((String)DisplayName) ? Value : DisplayName.ToString();
    }
}

/*
 * Wraps one arbitrary object as a header item and raises PropertyChanged for Data on every
 * assignment, even when the value is unchanged.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls.TreeListViews
{
    public class LayersTreeListHeader : NotifyPropertyBase
    {
        #region Fields

        private object data;

        #endregion

        #region Constructor

        /// <summary>
        /// Setting the value here raises no notification.
        /// </summary>
        public LayersTreeListHeader(object data)
        {
            this.data = data;
        }

        #endregion

        #region Properties

        public object Data
        {
            get { return data; }
            set
            {
                data = value;
                RaisePropertyChanged("Data");
            }
        }

        #endregion
    }
}

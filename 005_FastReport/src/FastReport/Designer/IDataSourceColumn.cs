using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FastReport.Designer
{
    /// <summary>
    /// Stores data about columns on the parameter expression editor or aggregation editor pages
    /// </summary>
    public interface IDataSourceColumn
    {
        /// <summary>
        /// Raised with the clicked item wrapped in DataSourceColumnClickEventArgs.
        /// </summary>
        public delegate void ItemMouseClickEventHandler(object sender, DataSourceColumnClickEventArgs e);

        /// <summary>
        /// Mouse click event
        /// </summary>
        ItemMouseClickEventHandler? ItemMouseClickEvent { get; set; }

        /// <summary>
        /// Returns the control hosting the column tree for embedding in an editor page.
        /// </summary>
        Control GetControl();

        object? GetSelectedItem();

        /// <summary>
        /// Event argument of column selection event
        /// </summary>
        public class DataSourceColumnClickEventArgs : EventArgs
        {
            #region Public Properties

            public object? SelectedItem => selected_item;

            #endregion Public Properties

            #region Private Fields

            private readonly object? selected_item;

            #endregion Private Fields

            #region Public Constructors

            public DataSourceColumnClickEventArgs(object? item)
            {
                selected_item = item;
            }

            #endregion Public Constructors
        }

        /// <summary>
        /// Selects the given item in the control; null is allowed by the signature.
        /// </summary>
        void SetSelectedItem(object? item);
    }
}

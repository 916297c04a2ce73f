namespace IGCheckboxTree
{
    using System.Windows;
    using System;

    using Infragistics.Windows.DataPresenter;

    /// <summary>
    /// The MainWindow class.
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Constructors

        /// <summary>
        /// The constructor for the MainWindow class.
        /// </summary>
        public MainWindow()
        {
            // This must be called to parse the xaml file for this window.
            InitializeComponent();

            this.DataContext = new SetupChangesVM();
        }

        #endregion


        /// <summary>
        /// Keeps the field at this cell's index as wide as the cell in every field layout. Each
        /// layout needs a field at that index, and the sender must be a CellValuePresenter.
        /// </summary>
        private void LabelSizeChanged(object sender, SizeChangedEventArgs e)
        {
            CellValuePresenter cvp = sender as CellValuePresenter;

            // Make the field width the same as the cell's width
            foreach (FieldLayout fl in this.xgrid1.FieldLayouts)
            {
                fl.Fields[cvp.Field.Index].Width = new FieldLength(e.NewSize.Width);
            }
        }
    }
}

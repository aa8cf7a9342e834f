using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ViewLogic;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views
{
    /// <summary>
    /// Edits the column and the data type of a connection through the adapters that the connector hands in.
    /// </summary>
    public class ColumnMapping : Siemens.Automation.UI.Controls.UserControl
    {
        #region Fields

        private readonly TextBoxFacade m_ColumnNameFacade;
        private readonly ComboBoxBinding m_DataTypeBinding;
        private Siemens.Automation.UI.Controls.Label HeadingLabel;
        private Siemens.Automation.UI.Controls.TextBox ColumnNameTextBox;
        private ComboBox DataTypeComboBox;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the view.
        /// </summary>
        /// <param name="coreObject">The connection</param>
        /// <param name="workingContext">The working context</param>
        /// <param name="heading">The heading, may be empty</param>
        /// <param name="columnNameAdapter">Adapter of the column name</param>
        /// <param name="dataTypeAdapter">Adapter of the data type name</param>
        /// <param name="isConsumer">Whether the connection is a consumer connection</param>
        public ColumnMapping(ICoreObject coreObject, IWorkingContext workingContext, string heading,
            IPropertyAdapter columnNameAdapter, IPropertyAdapter dataTypeAdapter, bool isConsumer)
        {
            InitializeComponent(isConsumer);
            HeadingLabel.Text = heading;
            m_ColumnNameFacade = new TextBoxFacade(ColumnNameTextBox) { Adapter = columnNameAdapter };
            m_DataTypeBinding = new ComboBoxBinding(DataTypeComboBox, dataTypeAdapter);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Unbinds the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_ColumnNameFacade.Dispose();
                m_DataTypeBinding.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent(bool isConsumer)
        {
            this.HeadingLabel = new Siemens.Automation.UI.Controls.Label();
            this.ColumnNameTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.DataTypeComboBox = ViewLayout.CreateDataTypeComboBox();
            this.SuspendLayout();
            this.HeadingLabel.Location = new System.Drawing.Point(12, 12);
            this.HeadingLabel.Size = new System.Drawing.Size(547, 18);
            this.Controls.Add(this.HeadingLabel);
            ViewLayout.AddRow(this, isConsumer ? "Column of the consumer table:" : "Column of the provider table:", this.ColumnNameTextBox, 1);
            ViewLayout.AddRow(this, "Data type:", this.DataTypeComboBox, 2);
            this.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.Name = "ColumnMapping";
            this.Size = new System.Drawing.Size(574, 12 + 3 * ViewLayout.RowHeight);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

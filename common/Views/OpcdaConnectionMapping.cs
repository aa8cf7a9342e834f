/*
 * Edits an OPC provider connection: the item ID text box and the data type combo box are bound to
 * adapters that the caller passes in, while the array check box carries the IArrayType.ArrayType
 * property key in its Tag and is left to a ViewAdapter given the connection's property container.
 * When no container is found, the check box stays unbound while the other two controls still work.
 * Dispose releases the facade, the binding and the ViewAdapter.
 */
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ViewLogic;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views
{
    /// <summary>
    /// Edits the OPC item of a provider connection: item ID and data type through the adapters that the
    /// connector hands in, and the array flag of the connection.
    /// </summary>
    public class OpcdaConnectionMapping : Siemens.Automation.UI.Controls.UserControl
    {
        #region Fields

        /// <summary>
        /// Created with the field, so Dispose can call it even when CreateFacades never ran.
        /// </summary>
        private readonly ViewAdapter m_ViewAdapter = new ViewAdapter();
        private readonly TextBoxFacade m_ItemIdFacade;
        private readonly ComboBoxBinding m_DataTypeBinding;
        private Siemens.Automation.UI.Controls.TextBox ItemIdTextBox;
        private ComboBox DataTypeComboBox;
        private Siemens.Automation.UI.Controls.CheckBox ArrayCheckBox;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the view.
        /// </summary>
        /// <param name="coreObject">The provider connection</param>
        /// <param name="workingContext">The working context</param>
        /// <param name="itemIdAdapter">Adapter of the item ID</param>
        /// <param name="dataTypeAdapter">Adapter of the data type name</param>
        public OpcdaConnectionMapping(ICoreObject coreObject, IWorkingContext workingContext, IPropertyAdapter itemIdAdapter, IPropertyAdapter dataTypeAdapter)
        {
            InitializeComponent();
            // Both wrappers need the controls that InitializeComponent has just created.
            m_ItemIdFacade = new TextBoxFacade(ItemIdTextBox) { Adapter = itemIdAdapter };
            m_DataTypeBinding = new ComboBoxBinding(DataTypeComboBox, dataTypeAdapter);
            IPropertyContainer container = CommonHelper.SingletonInstance.RetrievePropertyContainer(coreObject);
            // A null container leaves only the array check box unbound.
            if (container != null)
            {
                m_ViewAdapter.CreateFacades(this, container);
            }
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
                m_ItemIdFacade.Dispose();
                m_DataTypeBinding.Dispose();
                m_ViewAdapter.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Row indexes 0 to 2 match the height 12 + 3 * RowHeight, which leaves room for three
        /// rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.ItemIdTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.DataTypeComboBox = ViewLayout.CreateDataTypeComboBox();
            this.ArrayCheckBox = new Siemens.Automation.UI.Controls.CheckBox();
            this.SuspendLayout();
            this.ArrayCheckBox.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IArrayType.ArrayType";
            this.ArrayCheckBox.Text = "Array";
            ViewLayout.AddRow(this, "Item ID:", this.ItemIdTextBox, 0);
            ViewLayout.AddRow(this, "Data type:", this.DataTypeComboBox, 1);
            ViewLayout.AddRow(this, "Array:", this.ArrayCheckBox, 2);
            this.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.Name = "OpcdaConnectionMapping";
            this.Size = new System.Drawing.Size(574, 12 + 3 * ViewLayout.RowHeight);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

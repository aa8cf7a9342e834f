/*
 * Lets the user pick the consumer-table column that the WHERE condition compares, and its data
 * type, holding both values in two DefaultAdapter instances that the view creates and owns instead
 * of in the connection. The constructor fills the column list from the database, preloads the
 * adapters from the connection only when its active consumer view is DataPoint, and then binds
 * each combo box to its adapter. Outside code reads the chosen values through the two adapter
 * properties, and Dispose releases the bindings.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ViewLogic;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views
{
    /// <summary>
    /// Edits the column of the consumer table that the WHERE condition compares, and its data type.
    /// The values stay in the view's own adapters until the connector writes them.
    /// </summary>
    public class ConsumerWhereStatement : Siemens.Automation.UI.Controls.UserControl
    {
        #region Fields

        /// <summary>
        /// Created with the field, so the property and the binding always have an adapter even when
        /// no start value is loaded.
        /// </summary>
        private readonly DefaultAdapter m_ColumnsComboLocalAdap = new DefaultAdapter();
        private readonly DefaultAdapter m_DataTypeComboAdap = new DefaultAdapter();
        private readonly ComboBoxBinding m_ColumnBinding;
        private readonly ComboBoxBinding m_DataTypeBinding;
        private ComboBox ColumnComboBox;
        private ComboBox DataTypeComboBox;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the view for a consumer connection.
        /// </summary>
        /// <param name="coreObject">The consumer connection</param>
        /// <param name="workingContext">The working context</param>
        public ConsumerWhereStatement(ICoreObject coreObject, IWorkingContext workingContext)
        {
            // Must run first: it creates the two combo boxes that the following lines fill and
            // bind.
            InitializeComponent();
            // If the lookup yields no columns the list is empty, but the DropDown style still lets
            // the user type a column name.
            ColumnComboBox.Items.AddRange(ConsumerColumns(coreObject));

            // A null coreObject or a connection without this attribute set leaves activeConsumer
            // null, so both adapters keep their defaults.
            IActiveConsumer activeConsumer = coreObject == null ? null : coreObject.GetAttributeSet(typeof(IActiveConsumer), false) as IActiveConsumer;
            if (activeConsumer != null && activeConsumer.ActiveConsumer == ActiveConsumerView.DataPoint)
            {
                // Requires the connection to carry IColumnName and IDataType attribute sets in
                // this case; otherwise `as` yields null and reading the property throws.
                m_ColumnsComboLocalAdap.PropertyValue = (coreObject.GetAttributeSet(typeof(IColumnName), false) as IColumnName).ColumnName;
                m_DataTypeComboAdap.PropertyValue = (coreObject.GetAttributeSet(typeof(IDataType), false) as IDataType).DataType;
            }
            // The bindings are created after the adapters get their start values and after the
            // column items are added.
            m_ColumnBinding = new ComboBoxBinding(ColumnComboBox, m_ColumnsComboLocalAdap);
            m_DataTypeBinding = new ComboBoxBinding(DataTypeComboBox, m_DataTypeComboAdap);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Adapter of the chosen column.
        /// </summary>
        public IPropertyAdapter ColumnsComboLocalAdap
        {
            get { return m_ColumnsComboLocalAdap; }
        }

        /// <summary>
        /// Adapter of the chosen data type name.
        /// </summary>
        public IPropertyAdapter DataTypeComboAdap
        {
            get { return m_DataTypeComboAdap; }
        }

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// Returns the columns of the consumer table where the database answers, else none.
        /// </summary>
        private static object[] ConsumerColumns(ICoreObject coreObject)
        {
            // Resolves the consumer configuration that owns this connection; it may be null.
            ICoreObject consumer = CommonHelper.SingletonInstance.ConsumerConfigFromConsumerConnection(coreObject);
            IDatabaseProviderConsumerData data = consumer == null ? null : consumer.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) as IDatabaseProviderConsumerData;
            ITableName table = consumer == null ? null : consumer.GetAttributeSet(typeof(ITableName), false) as ITableName;
            // A missing consumer or either missing attribute set gives an empty list instead of a
            // database query.
            if (data == null || table == null)
            {
                return new object[0];
            }
            try
            {
                // Queries the table's column list with the consumer's database kind and connection
                // string, and turns each DataColumn of the returned table into its name as a combo
                // item.
                return ServerConnectionManager.SingletonInstance.ColumnsList(data.DatabaseEnum, data.ConnectionStr, table.Table, true)
                    .Columns.Cast<DataColumn>().Select(column => (object)column.ColumnName).ToArray();
            }
            catch (IdbcsException)
            {
                // Only IdbcsException is caught here; any other exception reaches the constructor.
                return new object[0];
            }
        }

        /// <summary>
        /// Unbinds the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_ColumnBinding.Dispose();
                m_DataTypeBinding.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ColumnComboBox = ViewLayout.CreateComboBox(new string[0], ComboBoxStyle.DropDown);
            this.DataTypeComboBox = ViewLayout.CreateDataTypeComboBox();
            this.SuspendLayout();
            ViewLayout.AddRow(this, "Column of the WHERE condition:", this.ColumnComboBox, 0);
            ViewLayout.AddRow(this, "Data type:", this.DataTypeComboBox, 1);
            this.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.Name = "ConsumerWhereStatement";
            this.Size = new System.Drawing.Size(574, 12 + 2 * ViewLayout.RowHeight);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

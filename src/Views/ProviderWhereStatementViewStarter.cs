using System;
using System.Data;
using System.Windows.Forms;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Automation.FrameApplication;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using System.Diagnostics.CodeAnalysis;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using System.Globalization;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
    /// <summary>
    /// Derived starter class for Where Statement. Responsible for starting the User Control with the provider table columns.
    /// </summary>
    public class ProviderWhereStatementViewStarter : ViewStarterBase
    {
        /// <summary>
        /// Settings object of this connection. It is assigned only inside ProviderTableData and
        /// then passed to the WhereStatement control. It stays null when BaseCoreObject is null.
        /// </summary>
        ICoreObject m_SettingsCoreObject;

        /// <summary>
        /// Adapter over the table name value of the settings
        /// </summary>
        private IPropertyAdapter m_TableAdap;

        /// <summary>
        /// Unregisters from the events registered when the view frame was set.
        /// </summary>
        public override void Close()
        {
            // Removes the VisibleChanged handler added by the ViewFrame setter before base.Close
            // runs.
            if (ViewFrame != null)
            {
                // unregister for the event
                ViewFrame.VisibleChanged -= new EventHandler(ViewFrame_VisibleChanged);
            }

            base.Close();
        }

        /// <summary>
        /// Creates the where statement user control on first access.
        /// </summary>
        public override Control Control
        {
            get
            {
                if (ViewUserControl == null)
                {
                    // creating the dataTable to provide as input for the ctor
                    DataTable providerTableColumns = ProviderTableData();

                    providerTableColumns.Locale = CultureInfo.CreateSpecificCulture("en-US");

                    // m_SettingsCoreObject is only set by the ProviderTableData call above. Moving
                    // that call after this line would hand the control a null settings object.
                    this.ViewUserControl = new WhereStatement(base.WorkingContext, m_SettingsCoreObject, providerTableColumns);
                }

                return ViewUserControl;
            }
        }

        /// <summary>
        /// Method to get parent core object to work with datatype container to set information entered in common UI.
        /// CoreObject is object that is associated with the concerned dialog.
        /// </summary>
        /// <param name="serviceType">the ServiceType searched</param>
        /// <returns>Attributes of core object connection</returns>
        public override object GetService(Type serviceType)
        {
            if (serviceType == typeof(ICoreObject) && BaseCoreObject != null)
            {
                return BaseCoreObject.GetParent();
            }
            return base.GetService(serviceType);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Property provider should not be disposed")]
        public override IViewFrame ViewFrame
        {
            set
            {
                base.ViewFrame = value;

                if (ViewFrame != null)
                {
                    // register for the event
                    ViewFrame.VisibleChanged += new EventHandler(ViewFrame_VisibleChanged);
                }
            }
            get
            {
                return base.ViewFrame;
            }
        }

        /// <summary>
        /// Builds the table of field names and database data types of the selected provider table
        /// </summary>
        /// <returns>The field names with their data types</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "By design")]
        private DataTable ProviderTableData()
        {
            // Never returns null. A full result has the string columns Fieldname and DB-Datatype
            // with one row per column of the selected table, for example ("ID", "System.Int32")
            // for an int column. A missing core object, container, table property or provider data
            // yields an empty table with no columns.
            DataTable finalProviderTable = null;
            try
            {
                if (BaseCoreObject != null)
                {
                    IPropertyContainer coreAttribContainer;
                    // Assigned before any check that can end the method early, so it is set even
                    // when the table lookups below fail.
                    m_SettingsCoreObject = CommonHelper.SingletonInstance.SettingsFromConnection(BaseCoreObject);
                    coreAttribContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_SettingsCoreObject);
                    if (coreAttribContainer != null)
                    {
                        if (coreAttribContainer[NamingConstants.ITableNameTable] != null)
                        {
                            m_TableAdap = coreAttribContainer[NamingConstants.ITableNameTable];

                            // Getting the provider core object
                            ICoreObject providerCoreObject = CommonHelper.SingletonInstance.ProviderConfigFromSettings(m_SettingsCoreObject);
                            if (providerCoreObject != null && providerCoreObject.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) != null)
                            {
                                IDatabaseProviderConsumerData dataConnectionDetail = providerCoreObject.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) as IDatabaseProviderConsumerData;

                                // getting the table columns to be displayed as field names
                                DataTable tableColumns = null;
                                // An IdbcsException from listing the columns still yields the
                                // Fieldname and DB-Datatype headers, only with no rows.
                                try
                                {
                                    tableColumns = ServerConnectionManager.SingletonInstance.ColumnsList(
                                    dataConnectionDetail.DatabaseEnum,
                                    dataConnectionDetail.ConnectionStr,
                                    Convert.ToString(m_TableAdap.PropertyValue, CommonConstants.FormatProviderCultureInfo),
                                    true);
                                }
                                catch (IdbcsException)
                                {
                                    // exception while retrieving column names from database or table not selected yet
                                    tableColumns = new DataTable();
                                    tableColumns.Locale = CultureInfo.CreateSpecificCulture("en-US");
                                }

                                // finel provider table columns to be displayed as field content and field names
                                finalProviderTable = new DataTable();
                                finalProviderTable.Locale = CultureInfo.CreateSpecificCulture("en-US");

                                finalProviderTable.Columns.Add("Fieldname");
                                finalProviderTable.Columns.Add("DB-Datatype");

                                foreach (DataColumn aDataColumn in tableColumns.Columns)
                                {
                                    finalProviderTable.Rows.Add(new object[] { aDataColumn.ColumnName, aDataColumn.DataType.ToString() });
                                }
                            }
                        }
                    }
                }

                //Added this if condition to initialize data table if at this stage it is null to avoid crash 
                if (finalProviderTable == null)
                {
                    finalProviderTable = new DataTable();
                    finalProviderTable.Locale = CultureInfo.CreateSpecificCulture("en-US");
                }
                return finalProviderTable;
            }
            catch (Exception exp)
            {
                // These three exception types give an empty table without the two header columns.
                // Any other exception is wrapped in IdbcsException and rethrown, so the Control
                // getter fails.
                if (exp is ArgumentException || exp is InvalidCastException || exp is DataException)
                {
                    finalProviderTable = new DataTable();
                    finalProviderTable.Locale = CultureInfo.CreateSpecificCulture("en-US");
                    return finalProviderTable;
                }
                throw new IdbcsException("WinCC UA", exp);
            }
        }

        /// <summary>
        /// Fired when VisibleChanged event is triggered
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argumements</param>
        private void ViewFrame_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on every show, not on hide. Each time, it sets the Name attribute of the
            // connection core object to an empty string.
            if (ViewFrame != null && ViewFrame.Visible)
            {
                IPropertyContainer connectionContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);

                if (connectionContainer != null && connectionContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"] != null)
                {
                    connectionContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = string.Empty;
                }
            }
        }
    }
}

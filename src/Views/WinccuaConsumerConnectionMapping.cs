namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
    using System.ComponentModel;
    using System.Drawing;
    using Siemens.Automation.Basics;
    using Siemens.Automation.Basics.DataBinding;
    using Siemens.Automation.ObjectFrame;
    using Siemens.Automation.UI.Controls;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
    using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.BusinessLogic;

    /// <summary>
    /// <para>Windows Control WinccuaConsumerConnectionMapping.</para>
    /// </summary>
    public class WinccuaConsumerConnectionMapping : Siemens.Automation.UI.Controls.UserControl
    {
        #region Private Fields
        private ColumnMapping m_WinCCColumnMapping;
        private ICoreObject m_CoreObject;
        private IWorkingContext m_WorkingContext;
        private IPropertyAdapter m_ColumnNameAdapter;
        private IPropertyAdapter m_DatatypeAdapter;
        private IPropertyContainer m_PropertyContainer;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="WinccuaConsumerConnectionMapping"/> class.
        /// </summary>
        /// <param name="coreObj">The ICoreObject</param>
        /// <param name="workingContext">The IWorkingContext</param>
        public WinccuaConsumerConnectionMapping(ICoreObject coreObj, IWorkingContext workingContext)
        {
            //
            // Required for Windows Form Designer support.
            //
            this.InitializeComponent();
            this.m_CoreObject = coreObj;

            this.m_WorkingContext = workingContext;

            //Retrieving property container.
            this.m_PropertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(this.m_CoreObject);

            // Without a property container no adapters are created and no ColumnMapping child is
            // added. The control then stays empty and both adapter properties return null.
            if (this.m_PropertyContainer != null)
            {
                //Initializing property adapters to the controls present in the
                //column mapping user control.
                this.m_ColumnNameAdapter = new ColumnNameTextBoxAdapter(this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"]);

                // The adapters wrap the connection's own ColumnName and DataType properties. In
                // the Dbsel branch the current values are copied back through them.
                this.m_DatatypeAdapter = new DatatypeComboBoxAdapter(this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"]);

                // when it's db selection connection
                if (this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer"] != null
                    && ((ActiveConsumerView)this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer"].PropertyValue) == ActiveConsumerView.Dbsel)
                {
                    // Initial the ColumnName
                    if (this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"] != null)
                    {
                        this.m_ColumnNameAdapter.PropertyValue = this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"].PropertyValue;
                    }

                    // Initial the DataType
                    if (this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"] != null)
                    {
                        this.m_DatatypeAdapter.PropertyValue = this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"].PropertyValue;
                    }
                }

                //Retrieving consumer core object. Set default value
                ICoreObject consumerCoreObject = CommonHelper.SingletonInstance.ConsumerConfigFromConsumerConnection(this.m_CoreObject);

                //In the DB-consumer, retrieve the properties.
                IPropertyContainer consumerPropertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(consumerCoreObject);

                // Schema name adapter initaial value is 'dbo'
                if (consumerPropertyContainer != null)
                {
                    // Only when the consumer exposes a Schema property, the database type is
                    // forced to SqlServer and the schema is set to DefaultSchema. This happens on
                    // every construction, replacing whatever schema was stored.
                    if (consumerPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISchemaName.Schema"] != null)
                    {
                        // Initial the databasetype.
                        IPropertyAdapter databaseTypeAdapter = consumerPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDatabaseProviderConsumerData.DatabaseEnum"];
                        // The database type is written only when it differs from SqlServer.
                        if (databaseTypeAdapter != null && ((DatabaseOptions)databaseTypeAdapter.PropertyValue) != DatabaseOptions.SqlServer)
                        {
                            databaseTypeAdapter.PropertyValue = DatabaseOptions.SqlServer;
                        }

                        // Initial the schema for value ' dbo'
                        consumerPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISchemaName.Schema"].PropertyValue = WinccuaConstants.DefaultSchema;
                    }
                }

                //Initializes the column mapping object.
                this.m_WinCCColumnMapping = new ColumnMapping(this.m_CoreObject, this.m_WorkingContext, string.Empty, this.m_ColumnNameAdapter, this.m_DatatypeAdapter, true);

                //Adds column mapping user control to this user control.
                this.Controls.Add(this.m_WinCCColumnMapping);
                this.m_WinCCColumnMapping.Location = new System.Drawing.Point(0, 0);
                // Dock Fill overrides the location, so the mapping child always fills this
                // control.
                this.m_WinCCColumnMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets Property Value for  Datatype
        /// </summary>
        public IPropertyAdapter DataTypeAdap
        {
            get
            {
                return this.m_DatatypeAdapter;
            }

            set
            {
                // Only the field changes. The ColumnMapping child keeps the adapters it received
                // at construction.
                this.m_DatatypeAdapter = value;
            }
        }

        /// <summary>
        /// Gets or sets Property Value for  ColumnName
        /// </summary>
        public IPropertyAdapter ColumnNameAdap
        {
            get
            {
                return this.m_ColumnNameAdapter;
            }

            set
            {
                // Only the field changes. The ColumnMapping child keeps the adapters it received
                // at construction.
                this.m_ColumnNameAdapter = value;
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // No events are hooked here, so only the components need disposing. The
                // ColumnMapping child is disposed with the Controls collection in base.Dispose.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WinccuaConsumerConnectionMapping
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.Name = "WinCCUAConsumerConnectionMapping";
            this.Size = new System.Drawing.Size(754, 358);
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code

        #endregion
    }
}

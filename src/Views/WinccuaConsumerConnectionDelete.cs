/*
 * Edits the delete setting of a consumer connection. A check box is bound to the consumer
 * configuration's DeletePossible property, and a text box is bound through a column-name adapter
 * to the connection's column name. The constructor walks from the connection to its settings
 * parent, the consumer configuration and the connection list, then binds adapters to the controls
 * and seeds their values. Text edits, check-box changes and link deletions in the connection list
 * keep the connection's Name property in step with the delete value. Dispose removes the adapter
 * and link-deleted subscriptions that the constructor made.
 */
namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
    using Siemens.Automation.Basics;
    using Siemens.Automation.Basics.DataBinding;
    using Siemens.Automation.ObjectFrame;
    using Siemens.Automation.ObjectFrame.Events;
    using Siemens.Automation.UI.Controls;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
    using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.BusinessLogic;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// <para>Windows Control WinccuaConsumerConnectionDelete.</para>
    /// </summary>
    public class WinccuaConsumerConnectionDelete : Siemens.Automation.UI.Controls.UserControl
    {
        #region Private Fields
        private ICoreObject m_CoreObject;
        private ICoreObjectCollection m_ConnectionList;
        private ICoreObject m_SettingsCoreObject;
        private ICoreObject m_ConsumerCoreObject;
        private IWorkingContext m_WorkingContext;
        private IPropertyContainer m_PropertyContainer;
        private IPropertyContainer m_ConsumerPropertyContainer;
        private TextBoxFacade m_DeleteValueTextBoxFacade;
        private IPropertyAdapter m_DatatypeAdapter;
        private IPropertyAdapter m_DeleteCheckBoxAdapter;
        private IPropertyAdapter m_ColumnNameAdapter;
        /// <summary>
        /// Filled through the ref parameter of WinccuaConstants.CheckDeleteinConnectionList. The
        /// code sets it to false before each call, so it reflects only what the latest scan
        /// reports.
        /// </summary>
        private bool m_IsDelete;
        /// <summary>
        /// Assigned only when a delete entry was found and that entry carries IConnectionData;
        /// otherwise it stays null and the default delete value is used.
        /// </summary>
        private Siemens.Automation.ObjectFrame.ICoreObject m_ConsumerConnection;
        /// <summary>
        /// Kept so that Dispose can unsubscribe from the same object the constructor subscribed to.
        /// </summary>
        private ICoreObject m_ListCoreObject;
        private System.ComponentModel.IContainer components;
        private Siemens.Automation.UI.Controls.GroupBox DeleteGroupBox;
        private Siemens.Automation.UI.Controls.Label UserInfolabel;
        private Siemens.Automation.UI.Controls.TextBox DeleteValueTextBox;
        private Siemens.Automation.UI.Controls.Label DeleteValueLabel;
        private Siemens.Automation.UI.Controls.CheckBox DeleteCheckBox;
        private Siemens.Automation.UI.Controls.Label DeleteStmtLabel;
        #endregion

        #region Construction and Destruction
        /// <summary>
        /// Initializes a new instance of the <see cref="WinccuaConsumerConnectionDelete"/> class.
        /// </summary>
        /// <param name="workingContext">The WorkingContext</param>
        /// <param name="coreObj">The CoreObject</param>
        public WinccuaConsumerConnectionDelete(IWorkingContext workingContext, ICoreObject coreObj)
        {
            //
            // Required for Windows Form Designer support.
            //
            this.InitializeComponent();
            this.m_CoreObject = coreObj;
            this.m_WorkingContext = workingContext;
            // With a null core object, neither property container is resolved and the whole
            // binding block below is skipped. Only UpdateUI runs, so the controls stay unbound.
            if (this.m_CoreObject != null)
            {
                //Get Connected ConsumerConfiguration Core-Object.
                this.m_ConsumerCoreObject = CommonHelper.SingletonInstance.ConsumerConfigFromConsumerConnection(this.m_CoreObject);
                //In the DB-consumer, retrieve the properties.
                this.m_ConsumerPropertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(this.m_ConsumerCoreObject);
                //Retrieve the properties.
                this.m_PropertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(this.m_CoreObject);
                //Refresh the mapping list.
                this.m_SettingsCoreObject = this.m_CoreObject.GetParent();
                // The connection list is read from the settings object, which is the connection's
                // parent, not from the connection itself.
                this.m_ConnectionList = CommonHelper.SingletonInstance.ConnectionsFromSettings(this.m_SettingsCoreObject);
                if (this.m_ConnectionList != null)
                {
                    this.m_IsDelete = false;
                    ICoreObject connectionObj = WinccuaConstants.CheckDeleteinConnectionList(this.m_ConnectionList, ref this.m_IsDelete);
                    // GetAttributeSet is checked for null first, so the cast on the next line is
                    // only reached when IConnectionData is present. The consumer connection found
                    // here later supplies the original column name.
                    if (this.m_IsDelete && connectionObj != null && connectionObj.GetAttributeSet(typeof(IConnectionData), false) != null)
                    {
                        this.m_ConsumerConnection = (connectionObj.GetAttributeSet(typeof(IConnectionData), false) as IConnectionData).ConsumerConnectionType;
                    }
                }
            }

            // Both containers are required. If either is missing, every adapter stays null, and
            // the null checks in the handlers turn them into no-ops.
            if (this.m_PropertyContainer != null && this.m_ConsumerPropertyContainer != null)
            {
                //DeleteCheckBox
                CheckBoxFacade deleteCheckBoxFacade = new CheckBoxFacade(this.DeleteCheckBox);
                // DeletePossible is read from the consumer configuration's container, not the
                // connection's, so the check box shows a consumer-level setting. The adapter also
                // receives the connection list and working context.
                this.m_DeleteCheckBoxAdapter = new DeleteCheckBoxAdapter(this.m_ConsumerPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDeleteStatement.DeletePossible"], this.m_ConnectionList, this.m_WorkingContext);
                deleteCheckBoxFacade.Adapter = this.m_DeleteCheckBoxAdapter;

                // Column Name
                this.m_ColumnNameAdapter = new DeleteValueTextBoxAdapter(this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"], this.m_DeleteCheckBoxAdapter);

                // Data Type
                this.m_DatatypeAdapter = new DatatypeComboBoxAdapter(this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"]);

                // Initial the Datatype
                this.m_DatatypeAdapter.PropertyValue = WinccuaConstants.BstrString;

                // The text box edits the column-name adapter, so the delete value typed here is
                // held as the connection's column name.
                this.m_DeleteValueTextBoxFacade = new TextBoxFacade(this.DeleteValueTextBox);
                this.m_DeleteValueTextBoxFacade.Adapter = this.m_ColumnNameAdapter;

                // when it's data selection connection
                if (this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer"] != null
                    && ((ActiveConsumerView)this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer"].PropertyValue) == ActiveConsumerView.Datasel)
                {
                    // Initial the Datatype
                    this.m_DatatypeAdapter.PropertyValue = WinccuaConstants.BstrString;

                    // Initial the ColumnName
                    if (this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"] != null)
                    {
                        // Only in Datasel mode are the adapters seeded from the stored ColumnName
                        // and DataType values.
                        this.m_ColumnNameAdapter.PropertyValue = this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"].PropertyValue;
                    }

                    // Initial the DataType
                    if (this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"] != null)
                    {
                        // A stored data type overwrites the BstrString default that was written
                        // just above.
                        this.m_DatatypeAdapter.PropertyValue = this.m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"].PropertyValue;
                    }
                }

                // Initial the original Delete and ColumnName.
                if (this.m_IsDelete && (this.m_ConsumerConnection != null) && (this.m_ConsumerConnection.GetAttributeSet(typeof(IColumnName), false) != null))
                {
                    // The column name taken from the delete connection overrides any value seeded
                    // in the Datasel branch.
                    this.m_ColumnNameAdapter.PropertyValue = (this.m_ConsumerConnection.GetAttributeSet(typeof(IColumnName), false) as IColumnName).ColumnName;
                }
                else
                {
                    // With no delete entry, the check box is cleared and the text starts at
                    // WinccuaConstants.DeleteDefaultValue.
                    this.m_DeleteCheckBoxAdapter.PropertyValue = false;
                    this.m_ColumnNameAdapter.PropertyValue = WinccuaConstants.DeleteDefaultValue;
                }

                // Refresh the attribute Name of name when the IsDelete is changed.
                if (this.m_DeleteCheckBoxAdapter != null)
                {
                    // The handler is attached only after the seeding above, so those initial
                    // writes do not trigger the Name rewrite in
                    // DeleteCheckBoxAdapter_PropertyChanged.
                    this.m_DeleteCheckBoxAdapter.PropertyChanged += this.DeleteCheckBoxAdapter_PropertyChanged;
                }

                // Because the IsDelete could be cleared or changed automatically, we need to listen to those changes.
                if (this.m_SettingsCoreObject != null)
                {
                    // The destination is the grandparent of the connection: connection, then
                    // settings, then destination. The ConnectionList link is read from the
                    // destination.
                    ICoreObject destinationCoreObject = this.m_SettingsCoreObject.GetParent();
                    if (destinationCoreObject != null)
                    {
                        this.m_ListCoreObject = destinationCoreObject.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList", (GetLinkedObjectsFlags)11);
                        if (this.m_ListCoreObject != null)
                        {
                            (this.m_ListCoreObject as ICoreObjectEvents).LinkDeletedEvent += this.ConnectionList_LinkDeletedEvent;
                        }
                    }
                }
            }

            // Runs whether or not binding happened, so the labels always get their localized
            // texts.
            this.UpdateUI();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets Property Value for ColumnName
        /// </summary>
        public IPropertyAdapter ColumnNameAdapter
        {
            get
            {
                return this.m_ColumnNameAdapter;
            }

            // The setter only replaces the field; the text box facade keeps the adapter bound in
            // the constructor. DeleteValueTextBox_TextChanged compares against the replaced
            // adapter.
            set
            {
                this.m_ColumnNameAdapter = value;
            }
        }

        /// <summary>
        /// Gets or sets Property Value for Datatype
        /// </summary>
        public IPropertyAdapter DatatypeAdapter
        {
            get
            {
                return this.m_DatatypeAdapter;
            }

            // This adapter is not bound to any control here; replacing it only changes what the
            // getter returns.
            set
            {
                this.m_DatatypeAdapter = value;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Link modified event for consumer connection list.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arguments with pins that were deleted</param>
        private void ConnectionList_LinkDeletedEvent(object sender, CoreObjectEventArgs e)
        {
            // The handler acts only while the check box is ticked. The value is converted with the
            // en-US culture, and nothing happens when it is false.
            if (this.m_DeleteCheckBoxAdapter != null && Convert.ToBoolean(this.m_DeleteCheckBoxAdapter.PropertyValue, CultureInfo.CreateSpecificCulture("en-US")) == true)
            {
                // Refresh the m_IsDelete value;
                if (this.m_ConnectionList != null)
                {
                    // The flag is reset before the rescan, so a delete entry that has been removed
                    // from the list yields false instead of the stale true.
                    this.m_IsDelete = false;
                    WinccuaConstants.CheckDeleteinConnectionList(this.m_ConnectionList, ref this.m_IsDelete);
                }

                // If the m_IsDelete is false then reset the DeleteCheckBox.
                if (!this.m_IsDelete)
                {
                    // Clearing the check box when no delete entry remains keeps the box from
                    // showing a delete that the connection list no longer contains.
                    this.m_DeleteCheckBoxAdapter.PropertyValue = false;
                }
            }
        }

        /// <summary>
        /// Property adapter update event.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arguments</param>
        private void DeleteCheckBoxAdapter_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            if (this.m_DeleteCheckBoxAdapter != null && this.m_PropertyContainer != null)
            {
                if (this.m_PropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"] != null)
                {
                    // For example, with the box ticked and text " 5 ", the trimmed text is
                    // non-empty, so Name becomes " 5 " plus DeleteCondition, using the untrimmed
                    // text. If the box is unticked or the text is blank, Name becomes empty.
                    string strName = Convert.ToBoolean(this.m_DeleteCheckBoxAdapter.PropertyValue, CultureInfo.CreateSpecificCulture("en-US")) == true && string.IsNullOrEmpty(this.DeleteValueTextBox.Text.Trim()) == false
                         ? this.DeleteValueTextBox.Text + WinccuaConstants.DeleteCondition : string.Empty;
                    this.m_PropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = strName;
                }
            }
        }

        /// <summary>
        /// Delete Value TextBox Value Changed.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arguments</param>
        private void DeleteValueTextBox_TextChanged(object sender, EventArgs e)
        {
            string deleteValue = this.DeleteValueTextBox.Text.Trim();
            if (this.m_PropertyContainer != null && this.m_PropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"] != null && this.m_ColumnNameAdapter != null)
            {
                // Name is rewritten only when the trimmed text differs from the column-name
                // adapter's value read as a string. Unlike the check-box handler, this path does
                // not look at the check box.
                if (Convert.ToString(this.m_ColumnNameAdapter.PropertyValue, CommonConstants.FormatProviderCultureInfo).Equals(deleteValue) == false)
                {
                    // For example, "7" becomes "7" plus DeleteCondition. Text that already
                    // contains the condition is stored unchanged, so the condition is never
                    // appended twice. Empty text stores an empty Name.
                    if (!string.IsNullOrEmpty(deleteValue) && deleteValue.Contains(WinccuaConstants.DeleteCondition) == false)
                    {
                        this.m_PropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = deleteValue + WinccuaConstants.DeleteCondition;
                    }
                    else
                    {
                        this.m_PropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = deleteValue;
                    }
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Update UI of controls
        /// </summary>
        public void UpdateUI()
        {
            // These resource-based texts replace the English defaults set in InitializeComponent.
            this.DeleteStmtLabel.MultiLanguageText = new MultiLanguageString("WinCCUA_DeleteGroupBoxResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.DeleteCheckBox.MultiLanguageText = new MultiLanguageString("WinCCUA_DeleteCheckBoxResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.DeleteValueLabel.MultiLanguageText = new MultiLanguageString("WinCCUA_DeleteValueLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.UserInfolabel.MultiLanguageText = new MultiLanguageString("WinCCUA_UserInfoLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                if (this.m_DeleteCheckBoxAdapter != null)
                {
                    // Unhooking stops the adapter from calling into this control after it has been
                    // disposed.
                    this.m_DeleteCheckBoxAdapter.PropertyChanged -= this.DeleteCheckBoxAdapter_PropertyChanged;
                }

                if (this.m_ListCoreObject != null)
                {
                    (this.m_ListCoreObject as ICoreObjectEvents).LinkDeletedEvent -= this.ConnectionList_LinkDeletedEvent;
                }
            }
            // The base class disposes the child controls that InitializeComponent added.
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
            this.DeleteGroupBox = new Siemens.Automation.UI.Controls.GroupBox();
            this.DeleteStmtLabel = new Siemens.Automation.UI.Controls.Label();
            this.DeleteValueLabel = new Siemens.Automation.UI.Controls.Label();
            this.DeleteValueTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.DeleteCheckBox = new Siemens.Automation.UI.Controls.CheckBox();
            this.UserInfolabel = new Siemens.Automation.UI.Controls.Label();
            this.DeleteGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DeleteValueTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // DeleteGroupBox
            // 
            this.DeleteGroupBox.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.DeleteGroupBox.Controls.Add(this.DeleteStmtLabel);
            this.DeleteGroupBox.Controls.Add(this.DeleteValueLabel);
            this.DeleteGroupBox.Controls.Add(this.DeleteValueTextBox);
            this.DeleteGroupBox.Controls.Add(this.DeleteCheckBox);
            this.DeleteGroupBox.Controls.Add(this.UserInfolabel);
            this.DeleteGroupBox.GroupBoxStyle = Siemens.Automation.UI.Controls.GroupBoxStyles.NoDecorationStyle;
            this.DeleteGroupBox.Location = new System.Drawing.Point(12, 12);
            this.DeleteGroupBox.Name = "DeleteGroupBox";
            this.DeleteGroupBox.Size = new System.Drawing.Size(816, 123);
            this.DeleteGroupBox.TabIndex = 0;
            this.DeleteGroupBox.TabStop = false;
            // 
            // DeleteStmtLabel
            // 
            this.DeleteStmtLabel.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.DeleteStmtLabel.Font = new System.Drawing.Font("Siemens TIA Portal Basic", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.DeleteStmtLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.NoLines;
            this.DeleteStmtLabel.Location = new System.Drawing.Point(12, 6);
            this.DeleteStmtLabel.Name = "DeleteStmtLabel";
            this.DeleteStmtLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.None;
            this.DeleteStmtLabel.Size = new System.Drawing.Size(792, 18);
            this.DeleteStmtLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Standard;
            this.DeleteStmtLabel.TabIndex = 25;
            this.DeleteStmtLabel.Text = "Choose the value that indicates the records to be deleted at the next data transfer in consumer";
            // 
            // DeleteValueLabel
            // 
            this.DeleteValueLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.DownLine;
            this.DeleteValueLabel.Location = new System.Drawing.Point(12, 72);
            this.DeleteValueLabel.Name = "DeleteValueLabel";
            this.DeleteValueLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.None;
            this.DeleteValueLabel.Size = new System.Drawing.Size(235, 18);
            this.DeleteValueLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Standard;
            this.DeleteValueLabel.TabIndex = 24;
            this.DeleteValueLabel.Text = "Value for delete variable:";
            this.DeleteValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DeleteValueTextBox
            // 
            this.DeleteValueTextBox.Location = new System.Drawing.Point(253, 72);
            this.DeleteValueTextBox.MaxLength = 100;
            this.DeleteValueTextBox.Name = "DeleteValueTextBox";
            this.DeleteValueTextBox.ShouldValidateValue = true;
            this.DeleteValueTextBox.Size = new System.Drawing.Size(306, 18);
            this.DeleteValueTextBox.TabIndex = 4;
            this.DeleteValueTextBox.Text = "";
            this.DeleteValueTextBox.TextChanged += new System.EventHandler(this.DeleteValueTextBox_TextChanged);
            // 
            // DeleteCheckBox
            // 
            this.DeleteCheckBox.AreaRectangle = new System.Drawing.Rectangle(0, 0, 325, 21);
            this.DeleteCheckBox.LabelLines = Siemens.Automation.UI.Controls.LabelLine.DownLine;
            this.DeleteCheckBox.Location = new System.Drawing.Point(253, 42);
            this.DeleteCheckBox.Name = "DeleteCheckBox";
            this.DeleteCheckBox.ReadOnly = false;
            this.DeleteCheckBox.Size = new System.Drawing.Size(306, 21);
            this.DeleteCheckBox.TabIndex = 1;
            this.DeleteCheckBox.Text = "Delete possible";
            this.DeleteCheckBox.UseVisualStyleBackColor = true;
            // 
            // UserInfolabel
            // 
            this.UserInfolabel.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.UserInfolabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.NoLines;
            this.UserInfolabel.Location = new System.Drawing.Point(12, 96);
            this.UserInfolabel.Name = "UserInfolabel";
            this.UserInfolabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.None;
            this.UserInfolabel.Size = new System.Drawing.Size(792, 18);
            this.UserInfolabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Standard;
            this.UserInfolabel.TabIndex = 2;
            this.UserInfolabel.Text = "Attention. The value will not be reset after the triggering. User will have to reset the value.";
            this.UserInfolabel.TextChanged += new System.EventHandler((sender,e) =>{ this.UserInfolabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.NoLines; });
            // 
            // WinccuaConsumerConnectionDelete
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.Controls.Add(this.DeleteGroupBox);
            this.Name = "WinCCUAConsumerConnectionDelete";
            this.Size = new System.Drawing.Size(840, 147);
            this.DeleteGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DeleteValueTextBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #endregion
    }
}

/*
 * A Windows Forms control that edits the WinCC user archive connection of a core object, shared by
 * the provider and consumer views through a flag. The constructor finds the object's property
 * container and sets its database choice to the user archive. It fills an empty connection string
 * from the connection manager, binds the controls to the container through a view adapter, and
 * adds a server configuration control below the connection string group. A listener on the
 * server-name property appends a \WinCC suffix when the name lacks one. Dispose releases the
 * adapter and the designer components and removes that listener.
 */
using System;
using System.Globalization;

using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ViewLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
    /// <summary>
    /// WinCCUA Configuration
    /// </summary>   
    public class WinccuaConfiguration : UserControl
    {
        #region Internal Variables

        /// <summary>
        ///this variable is of type ServerConfiguration, this assigns the servername and authentication mode to the client configuration.
        /// </summary>
        ServerConfiguration m_WinCCUAServerConfig;

        /// <summary>
        ///this variable is of type ICoreObject, this is used to get the coreobject associated with the view.
        /// </summary>
        ICoreObject m_CoreObject;

        /// <summary>
        ///this IPropertyAdapter adpater is used to set the servername 
        /// </summary>
        IPropertyAdapter m_ServerNameAdapter;

        /// <summary>
        ///ViewAdapter is used to handle all data binding operations.
        /// </summary>
        ViewAdapter m_ViewAdapter;
        #endregion

        #region Constructor

        /// <summary>
        /// Parameterized Constructor which sets the coreobject and property containers for archive tabs
        /// </summary>
        /// <param name="coreObj">ICoreObject</param>
        /// <param name="isProvider">bool</param>
        public WinccuaConfiguration(ICoreObject coreObj, bool isProvider)
        {
            // This must run first, because later steps set ConnStrTextBox.Tag and read the size
            // and position of ConnectionStringGroupBox, which exist only after it.
            InitializeComponent();

            m_CoreObject = coreObj; // Assigning CoreObject
            // If no container is found, the data binding and the server-name listener are skipped
            // and m_ViewAdapter stays null, but the server configuration control is still added.
            IPropertyContainer propertyContainer = Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CoreObject);

            if (propertyContainer != null)
            {
                if (propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDatabaseProviderConsumerData.DatabaseEnum"] != null)
                {
                    // Overwrites any earlier database choice whenever the container exposes this
                    // property.
                    propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDatabaseProviderConsumerData.DatabaseEnum"].PropertyValue = DatabaseOptions.WinCCUserArchive;
                }

                // The connection string is filled only when the object has the provider/consumer
                // attribute set, its stored string is empty, and the container exposes a
                // ConnectionStr property; an existing string is never replaced.
                if (coreObj.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) != null && string.IsNullOrEmpty((coreObj.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) as IDatabaseProviderConsumerData).ConnectionStr)
                    && propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDatabaseProviderConsumerData.ConnectionStr"] != null)
                {
                    // The database enum and connection string come from the object's attribute
                    // set, not from the container value written above, and are passed to
                    // SetConnectionString.
                    propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDatabaseProviderConsumerData.ConnectionStr"].PropertyValue = ServerConnectionManager.SingletonInstance.SetConnectionString((coreObj.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) as IDatabaseProviderConsumerData).DatabaseEnum, (coreObj.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) as IDatabaseProviderConsumerData).ConnectionStr);
                }

                // The Tag holds a container property name and is set before CreateFacades runs
                // below, so it is in place when the adapter processes this control.
                this.ConnStrTextBox.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.IDatabaseAttributesExt.HiddenPwdConnectionString";
                //CR575645
                m_ServerNameAdapter = propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.IServerCredentialsExt.ServerName"];
                if (m_ServerNameAdapter != null)
                {
                    // Dispose removes this subscription.
                    m_ServerNameAdapter.PropertyChanged += new System.EventHandler<PropertyAdapterUpdateEventArgs>(ServerNameAdapter_PropertyChanged);
                }
                m_ViewAdapter = new ViewAdapter();
                // Facades are built from this control and the container, after the Tag and the
                // listener are in place.
                m_ViewAdapter.CreateFacades(this, propertyContainer);
            }

            m_WinCCUAServerConfig = new ServerConfiguration(coreObj); // this is used to get to server config control.
            // Matches the group box width, 936 in the designer, and keeps the server control's own
            // height.
            m_WinCCUAServerConfig.Size = new System.Drawing.Size(ConnectionStringGroupBox.Size.Width, m_WinCCUAServerConfig.Size.Height);
            // Replaces the designer size of 960 by 393. With the designer values: 36 + 72 = 108,
            // plus a 12 gap, plus the server control height H, plus a 12 bottom margin gives 132 +
            // H.
            this.Size = new System.Drawing.Size(936,(ConnectionStringGroupBox.Location.Y + ConnectionStringGroupBox.Size.Height) + 12+ m_WinCCUAServerConfig.Size.Height + 12); // this is used to set the size of the usercontrol
            this.Controls.Add(m_WinCCUAServerConfig);
            // With the designer values this is x 12, y 108 + 12 = 120, directly below the group
            // box.
            m_WinCCUAServerConfig.Location = new System.Drawing.Point(12, (ConnectionStringGroupBox.Location.Y + ConnectionStringGroupBox.Size.Height) + 12);

            // Sets the header and group box texts for the chosen role.
            UpdateUI(isProvider);
        }

        /// <summary>
        /// Event handles server name updates from property adapter
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">PropertyAdapterUpdateEventArgs</param>
        void ServerNameAdapter_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            String serverServiceName = null;
            // WinCC Server Suffix Name
            //CR 603282
            const string WINCC_SERVER_SUFFIX_NAME = @"\WinCC";
            try
            {
                if (m_ServerNameAdapter != null)
                {
                    // The value is converted with a fixed en-US culture, so the result does not
                    // depend on the machine's culture.
                    serverServiceName = Convert.ToString(m_ServerNameAdapter.PropertyValue, CultureInfo.CreateSpecificCulture("en-US")); // CR582303 (Globalization issue)

                    // The check ignores case and finds the suffix anywhere in the name. "PC1"
                    // becomes "PC1\WinCC". "PC1\wincc" and "SRV\WinCC2" stay as they are. Null or
                    // empty names are left untouched.
                    if (!String.IsNullOrEmpty(serverServiceName) && (!serverServiceName.ToLower(CultureInfo.CreateSpecificCulture("en-US")).Contains(WINCC_SERVER_SUFFIX_NAME.ToLower(CultureInfo.CreateSpecificCulture("en-US")))))  // CR582303 (Globalization issue)
                    {
                        serverServiceName += WINCC_SERVER_SUFFIX_NAME;
                        // If writing the value raises this event again, the second pass finds the
                        // suffix and changes nothing, so the loop ends.
                        m_ServerNameAdapter.PropertyValue = serverServiceName;
                    }
                }

            }
            catch (ArgumentException)
            {
                // The exception is swallowed, so a failed conversion or write reaches no caller.
                serverServiceName = null;
            }
       }

        #endregion

        #region Public Methods

        /// <summary>
        /// Is used to update the UI with language. This is followed from style guidelines
        /// </summary>
        public void UpdateUI(bool isProvider)
        {
            // Only the header resource key depends on the role; the group box text is the same for
            // provider and consumer.
            if (isProvider)
            {
                this.WinCCUAHeaderLabel.MultiLanguageText = new MultiLanguageString("WinCCUA_ProviderHeaderLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", @"Siemens.Welrator.Hmi.WinCCIDB.Common.Resources"); // label for header 1
            }
            else
            {
                this.WinCCUAHeaderLabel.MultiLanguageText = new MultiLanguageString("WinCCUA_ConsumerHeaderLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", @"Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");// label for header 1
            }

            ConnectionStringGroupBox.MultiLanguageText = new MultiLanguageString("COM_ConnectionStringResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", @"Siemens.Welrator.Hmi.WinCCIDB.Common.Resources"); // Groupbox to key in connections tring

        }


        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed objects are released only on an explicit dispose; base.Dispose runs in both
            // cases.
            if (disposing)
            {
                if (m_ViewAdapter != null)
                {
                    m_ViewAdapter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
                //CR575645
                if (m_ServerNameAdapter != null)
                {
                    // Unsubscribing stops the adapter from holding a reference to this control and
                    // calling the handler after disposal.
                    m_ServerNameAdapter.PropertyChanged -= new System.EventHandler<PropertyAdapterUpdateEventArgs>(ServerNameAdapter_PropertyChanged);
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ConnectionStringGroupBox = new Siemens.Automation.UI.Controls.GroupBox();
            this.ConnStrTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.WinCCUAHeaderLabel = new Siemens.Automation.UI.Controls.Label();
            this.ConnectionStringGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ConnStrTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ConnectionStringGroupBox
            // 
            this.ConnectionStringGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.ConnectionStringGroupBox.Controls.Add(this.ConnStrTextBox);
            this.ConnectionStringGroupBox.GroupBoxStyle = Siemens.Automation.UI.Controls.GroupBoxStyles.Style2;
            this.ConnectionStringGroupBox.Location = new System.Drawing.Point(12, 36);
            this.ConnectionStringGroupBox.Name = "ConnectionStringGroupBox";
            this.ConnectionStringGroupBox.Size = new System.Drawing.Size(936, 72);
            this.ConnectionStringGroupBox.TabIndex = 0;
            this.ConnectionStringGroupBox.TabStop = false;
            this.ConnectionStringGroupBox.Text = "ConnectionString";
            // 
            // ConnStrTextBox
            // 
            this.ConnStrTextBox.BackColor = System.Drawing.Color.White;
            this.ConnStrTextBox.Location = new System.Drawing.Point(16, 42);
            this.ConnStrTextBox.MaxLength = 512;
            this.ConnStrTextBox.Name = "ConnStrTextBox";
            this.ConnStrTextBox.ShouldValidateValue = true;
            this.ConnStrTextBox.Size = new System.Drawing.Size(908, 18);
            this.ConnStrTextBox.TabIndex = 2;
            this.ConnStrTextBox.Text = "";
            // 
            // WinCCUAHeaderLabel
            // 
            this.WinCCUAHeaderLabel.Font = new System.Drawing.Font("Siemens TIA Portal Basic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.WinCCUAHeaderLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.LabelLine2;
            this.WinCCUAHeaderLabel.Location = new System.Drawing.Point(12, 12);
            this.WinCCUAHeaderLabel.Name = "WinCCUAHeaderLabel";
            this.WinCCUAHeaderLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.Default;
            this.WinCCUAHeaderLabel.Size = new System.Drawing.Size(463, 18);
            this.WinCCUAHeaderLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.WinCCUAHeaderLabel.TabIndex = 1;
            this.WinCCUAHeaderLabel.Text = "WinCC User Archive";
            // 
            // WinccuaConfiguration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.Controls.Add(this.WinCCUAHeaderLabel);
            this.Controls.Add(this.ConnectionStringGroupBox);
            this.Name = "WinCCUAConfiguration";
            this.Size = new System.Drawing.Size(960, 393);
            this.ConnectionStringGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ConnStrTextBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Its size and position determine the server control's placement and the control's total
        /// height in the constructor.
        /// </summary>
        private Siemens.Automation.UI.Controls.GroupBox ConnectionStringGroupBox;
        private Siemens.Automation.UI.Controls.Label WinCCUAHeaderLabel;
        /// <summary>
        /// Input is capped at 512 characters by the designer settings, and the constructor sets its
        /// Tag to a container property name.
        /// </summary>
        private Siemens.Automation.UI.Controls.TextBox ConnStrTextBox;

    }
}

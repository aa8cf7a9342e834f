/*
 * Binds a server settings view to a configuration's property container and keeps three forms of
 * one SQL Server connection string in step. The first is the server name and Windows
 * authentication adapters with their bound controls, the second the user and password text boxes,
 * the third a shown copy of the string with the password masked. Field edits rebuild the string in
 * Credentials_Changed, and each new string refreshes the masked copy in
 * ConnectionStr_PropertyChanged. A string typed into the masked copy is parsed back into the
 * fields by HiddenPwd_PropertyChanged. The constructor loads the fields before hooking the
 * handlers, and Dispose unhooks the adapter handlers.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ViewLogic;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views
{
    /// <summary>
    /// Edits the server name and the authentication mode of a configuration and writes them into its
    /// connection string; keeps the shown connection string, with the password hidden, in step with it.
    /// </summary>
    public class ServerConfiguration : UserControl
    {
        #region Constants

        /// <summary>
        /// These keys name attributes in the property container; the server name and authentication
        /// keys also serve as control Tags, so ViewAdapter.CreateFacades binds those two controls.
        /// </summary>
        private const string ServerNameKey = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.IServerCredentialsExt.ServerName";
        private const string WindowsAuthenticationKey = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDatabaseProviderConsumerData.WindowsAuthentication";
        private const string ConnectionStrKey = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDatabaseProviderConsumerData.ConnectionStr";
        private const string HiddenPwdConnectionStringKey = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.IDatabaseAttributesExt.HiddenPwdConnectionString";

        /// <summary>
        /// What the shown connection string holds in place of the password.
        /// </summary>
        private const string HiddenPassword = "********";

        #endregion

        #region Fields

        private readonly ViewAdapter m_ViewAdapter = new ViewAdapter();
        private IPropertyAdapter m_ServerNameAdapter;
        private IPropertyAdapter m_WindowsAuthenticationAdapter;
        private IPropertyAdapter m_ConnectionStrAdapter;
        private IPropertyAdapter m_HiddenPwdAdapter;
        private Siemens.Automation.UI.Controls.GroupBox ServerGroupBox;
        private Siemens.Automation.UI.Controls.TextBox ServerNameTextBox;
        private Siemens.Automation.UI.Controls.CheckBox WindowsAuthenticationCheckBox;
        /// <summary>
        /// The user and password text boxes carry no Tag, so no facade binds them; their values
        /// live only inside the connection string.
        /// </summary>
        private Siemens.Automation.UI.Controls.TextBox UserTextBox;
        private Siemens.Automation.UI.Controls.TextBox PasswordTextBox;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the view for a provider or consumer configuration.
        /// </summary>
        /// <param name="coreObject">The configuration</param>
        public ServerConfiguration(ICoreObject coreObject)
        {
            InitializeComponent();
            IPropertyContainer container = CommonHelper.SingletonInstance.RetrievePropertyContainer(coreObject);
            // Without a container or a connection string attribute the view stays unbound and
            // every adapter field stays null, which Dispose checks for.
            if (container == null || container[ConnectionStrKey] == null)
            {
                return;
            }
            m_ServerNameAdapter = container[ServerNameKey];
            m_WindowsAuthenticationAdapter = container[WindowsAuthenticationKey];
            m_ConnectionStrAdapter = container[ConnectionStrKey];
            m_HiddenPwdAdapter = container[HiddenPwdConnectionStringKey];

            // A null builder means the stored string could not be parsed; the user and password
            // boxes then stay empty.
            SqlConnectionStringBuilder builder = ServerConnectionManager.SingletonInstance.SetFieldsOfConnectionString(ConnectionString);
            if (builder != null)
            {
                // Runs before the handlers below are hooked; otherwise setting UserTextBox would
                // fire Credentials_Changed while PasswordTextBox is still empty and rewrite the
                // connection string without its password.
                ShowCredentials(builder);
            }

            m_ServerNameAdapter.PropertyChanged += Credentials_Changed;
            m_WindowsAuthenticationAdapter.PropertyChanged += Credentials_Changed;
            m_ConnectionStrAdapter.PropertyChanged += ConnectionStr_PropertyChanged;
            m_HiddenPwdAdapter.PropertyChanged += HiddenPwd_PropertyChanged;
            UserTextBox.TextChanged += Credentials_Changed;
            PasswordTextBox.TextChanged += Credentials_Changed;

            // a connection string read from elsewhere names the server that this view shows
            if (builder != null && string.IsNullOrEmpty(Convert.ToString(m_ServerNameAdapter.PropertyValue, CultureInfo.InvariantCulture)))
            {
                // Credentials_Changed is hooked by now, so where the adapter raises
                // PropertyChanged on this write the connection string is rebuilt from the loaded
                // fields.
                m_ServerNameAdapter.PropertyValue = builder.DataSource;
            }
            m_ViewAdapter.CreateFacades(this, container);
            // Called directly so the masked copy and the enabled state of the user and password
            // boxes are set even if no change event fired during construction.
            ConnectionStr_PropertyChanged(this, null);
        }

        #endregion

        #region Private Methods

        private string ConnectionString
        {
            // Convert.ToString turns a null value into an empty string, so callers never get null
            // here.
            get { return Convert.ToString(m_ConnectionStrAdapter.PropertyValue, CultureInfo.InvariantCulture); }
        }

        private bool WindowsAuthentication
        {
            // A null value reads as false, that is, SQL Server authentication with user and
            // password.
            get { return Convert.ToBoolean(m_WindowsAuthenticationAdapter.PropertyValue, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Returns the connection string with the password hidden.
        /// </summary>
        private static string HidePassword(string connectionString)
        {
            SqlConnectionStringBuilder builder = ServerConnectionManager.SingletonInstance.SetFieldsOfConnectionString(connectionString);
            if (builder == null || string.IsNullOrEmpty(builder.Password))
            {
                // An unparsable string or one without a password is shown unchanged; otherwise,
                // for example, "Data Source=A;Password=p" becomes "Data
                // Source=A;Password=********".
                return connectionString;
            }
            builder.Password = HiddenPassword;
            return builder.ConnectionString;
        }

        /// <summary>
        /// Writes server name, authentication, user and password into the connection string.
        /// </summary>
        private void Credentials_Changed(object sender, EventArgs e)
        {
            // Starts from the current string so keys these fields don't cover are kept; an
            // unparsable string is replaced by an empty builder.
            SqlConnectionStringBuilder builder = ServerConnectionManager.SingletonInstance.SetFieldsOfConnectionString(ConnectionString) ?? new SqlConnectionStringBuilder();
            builder.DataSource = Convert.ToString(m_ServerNameAdapter.PropertyValue, CultureInfo.InvariantCulture);
            builder.IntegratedSecurity = WindowsAuthentication;
            // User and password are dropped first so that under Windows authentication the string
            // carries neither; with server name A and the box checked, "Data Source=A;User
            // ID=u;Password=p" becomes "Data Source=A;Integrated Security=True".
            builder.Remove("User ID");
            builder.Remove("Password");
            if (!WindowsAuthentication)
            {
                builder.UserID = UserTextBox.Text;
                builder.Password = PasswordTextBox.Text;
            }
            m_ConnectionStrAdapter.PropertyValue = builder.ConnectionString;
            UserTextBox.Enabled = PasswordTextBox.Enabled = !WindowsAuthentication;
        }

        /// <summary>
        /// Shows the new connection string with the password hidden.
        /// </summary>
        private void ConnectionStr_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // Where the adapter raises PropertyChanged, this write runs HiddenPwd_PropertyChanged,
            // which returns at once because the value equals the masked current string.
            m_HiddenPwdAdapter.PropertyValue = HidePassword(ConnectionString);
            UserTextBox.Enabled = PasswordTextBox.Enabled = !WindowsAuthentication;
        }

        /// <summary>
        /// Takes a typed connection string; a password left hidden keeps its value.
        /// </summary>
        private void HiddenPwd_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            string typed = Convert.ToString(m_HiddenPwdAdapter.PropertyValue, CultureInfo.InvariantCulture);
            // Stops that echo from ConnectionStr_PropertyChanged, as well as any typed string that
            // changes nothing.
            if (typed == HidePassword(ConnectionString))
            {
                return;
            }
            SqlConnectionStringBuilder builder = ServerConnectionManager.SingletonInstance.SetFieldsOfConnectionString(typed);
            // A password still shown as asterisks was left untouched, so the real one is taken
            // from the current string, or cleared where that string cannot be parsed.
            if (builder != null && builder.Password == HiddenPassword)
            {
                SqlConnectionStringBuilder current = ServerConnectionManager.SingletonInstance.SetFieldsOfConnectionString(ConnectionString);
                builder.Password = current == null ? string.Empty : current.Password;
                typed = builder.ConnectionString;
            }
            // the fields take the typed values; the typed string, written last, is the one that stays
            if (builder != null)
            {
                ShowCredentials(builder);
                m_ServerNameAdapter.PropertyValue = builder.DataSource;
            }
            // An unparsable typed string leaves the fields as they are but is still stored as the
            // connection string.
            m_ConnectionStrAdapter.PropertyValue = typed;
        }

        /// <summary>
        /// Shows the user, the password and the authentication of a connection string.
        /// </summary>
        private void ShowCredentials(SqlConnectionStringBuilder builder)
        {
            UserTextBox.Text = builder.UserID;
            PasswordTextBox.Text = builder.Password;
            // Once the handlers are hooked, this write can also run Credentials_Changed through
            // the authentication adapter.
            m_WindowsAuthenticationAdapter.PropertyValue = builder.IntegratedSecurity;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Unhooks the listeners.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Null adapters mean the constructor returned early and nothing was hooked.
            if (disposing && m_ConnectionStrAdapter != null)
            {
                m_ViewAdapter.Dispose();
                m_ServerNameAdapter.PropertyChanged -= Credentials_Changed;
                m_WindowsAuthenticationAdapter.PropertyChanged -= Credentials_Changed;
                m_ConnectionStrAdapter.PropertyChanged -= ConnectionStr_PropertyChanged;
                m_HiddenPwdAdapter.PropertyChanged -= HiddenPwd_PropertyChanged;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Rows 1 to 4 sit at y = 42, 72, 102 and 132 in the group box; its height of 12 + 5 × 30 =
        /// 162 leaves one row of space below the password row.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServerGroupBox = new Siemens.Automation.UI.Controls.GroupBox();
            this.ServerNameTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.WindowsAuthenticationCheckBox = new Siemens.Automation.UI.Controls.CheckBox();
            this.UserTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.PasswordTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.SuspendLayout();
            this.ServerNameTextBox.Tag = ServerNameKey;
            this.ServerNameTextBox.ShouldValidateValue = true;
            this.WindowsAuthenticationCheckBox.Tag = WindowsAuthenticationKey;
            this.WindowsAuthenticationCheckBox.Text = "Windows authentication";
            this.PasswordTextBox.PasswordChar = '*';
            ViewLayout.AddRow(this.ServerGroupBox, "Server name:", this.ServerNameTextBox, 1);
            ViewLayout.AddRow(this.ServerGroupBox, "Authentication:", this.WindowsAuthenticationCheckBox, 2);
            ViewLayout.AddRow(this.ServerGroupBox, "User:", this.UserTextBox, 3);
            ViewLayout.AddRow(this.ServerGroupBox, "Password:", this.PasswordTextBox, 4);
            this.ServerGroupBox.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.ServerGroupBox.GroupBoxStyle = Siemens.Automation.UI.Controls.GroupBoxStyles.Style2;
            this.ServerGroupBox.Text = "Server";
            this.ServerGroupBox.Location = new System.Drawing.Point(0, 0);
            this.ServerGroupBox.Size = new System.Drawing.Size(936, 12 + 5 * ViewLayout.RowHeight);
            this.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.Controls.Add(this.ServerGroupBox);
            this.Name = "ServerConfiguration";
            this.Size = new System.Drawing.Size(936, 12 + 5 * ViewLayout.RowHeight);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

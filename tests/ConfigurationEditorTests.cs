/*
 * Drives the provider and consumer configuration editors through a host and checks both the
 * visible controls and the connection data stored on the configuration objects. Each test opens an
 * editor with Edit and changes its text boxes or its authentication check box. It then parses the
 * stored connection string again with SqlConnectionStringBuilder to check single keys. Together
 * the tests cover the default written for an empty string, how a typed server name gets its
 * instance suffix, how switching off Windows authentication adds user and password, and how a
 * masked password in the consumer's connection string is kept.
 */
using System.Data.SqlClient;
using System.Linq;
using Siemens.Automation.CommonServices;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views;
using WinCCUA.Example;
using Xunit;
using static WinCCUA.Tests.TestHelpers;

namespace WinCCUA.Tests
{
    public class ConfigurationEditorTests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for every test, so each test gets its own
        /// Host and sample project and no edit carries over into another test.
        /// </summary>
        private readonly Host m_Host = NewHost();

        /// <summary>
        /// Fetched again in every assert, so each check reads what the configuration object holds
        /// after the editor has written to it.
        /// </summary>
        private IDatabaseProviderConsumerData Data(Siemens.Automation.ObjectFrame.ICoreObject config)
        {
            return SampleProject.Get<IDatabaseProviderConsumerData>(config);
        }

        /// <summary>
        /// Fails the test unless Edit returns Success. Single then requires exactly one view in the
        /// editor frame group, and that view's control is returned for searching.
        /// </summary>
        private System.Windows.Forms.Control Open(Siemens.Automation.ObjectFrame.ICoreObject config)
        {
            Assert.Equal(CommandReturnCodes.Success, m_Host.Edit(config).ReturnCode);
            return m_Host.EditorFrameGroup.Views.Single().Control;
        }

        /// <summary>
        /// The server name box is the first TextBox under the single ServerConfiguration control.
        /// The user and password boxes follow at indices 1 and 2, as
        /// SwitchingOffWindowsAuthenticationWritesUserAndPassword uses them.
        /// </summary>
        private TextBox ServerNameBox(System.Windows.Forms.Control view)
        {
            return Find<TextBox>(Find<ServerConfiguration>(view).Single()).First();
        }

        [Fact]
        public void EditObjectOnTheProviderConfigurationOpensItsView()
        {
            // Edit is called directly rather than through Open, so that the returned CommandResult
            // can be checked on its own.
            CommandResult result = m_Host.Edit(m_Host.Project.ProviderConfig);

            Assert.Equal(CommandReturnCodes.Success, result.ReturnCode);
            var view = View<WinccuaProviderConfigurationViewStarter>(m_Host);
            Assert.IsType<WinccuaConfiguration>(view.Control);
            Assert.True(view.ViewFrame.Visible);
            Assert.Contains(Find<Label>(view.Control), label => label.Text == "WinCC User Archive Provider");
            Assert.Contains(Find<GroupBox>(view.Control), box => box.Text == "Connection string");
            Assert.Equal(DatabaseOptions.WinCCUserArchive, Data(m_Host.Project.ProviderConfig).DatabaseEnum);
            // The sample provider starts with integrated security on. The switching-off test
            // relies on this when it expects the user box to start disabled.
            Assert.Equal("Data Source=PLANT01\\WinCC;Integrated Security=True", Data(m_Host.Project.ProviderConfig).ConnectionStr);
        }

        [Fact]
        public void EditObjectOnTheConsumerConfigurationOpensItsViewWithThePasswordHidden()
        {
            System.Windows.Forms.Control view = Open(m_Host.Project.ConsumerConfig);

            Assert.IsType<WinccuaConsumerConfigurationViewStarter>(m_Host.EditorFrameGroup.Views.Single());
            Assert.Contains(Find<Label>(view), label => label.Text == "WinCC User Archive Consumer");
            TextBox connectionString = Find<TextBox>(view).First();
            // The box shows the password as eight asterisks. The stored string keeps the real
            // password, as ATypedConnectionStringKeepsAPasswordLeftHidden confirms.
            Assert.Equal("Data Source=PLANT02\\WinCC;Integrated Security=False;User ID=idb;Password=********", connectionString.Text);
            Assert.Equal(DatabaseOptions.WinCCUserArchive, Data(m_Host.Project.ConsumerConfig).DatabaseEnum);
        }

        [Fact]
        public void AnEmptyConnectionStringGetsTheDefaultWithWindowsAuthentication()
        {
            // Both values are cleared before opening, so the editor meets an unconfigured
            // provider. The asserts show that it then writes a default string with integrated
            // security and sets WindowsAuthentication.
            Data(m_Host.Project.ProviderConfig).ConnectionStr = string.Empty;
            Data(m_Host.Project.ProviderConfig).DatabaseEnum = DatabaseOptions.None;

            Open(m_Host.Project.ProviderConfig);

            // Parsing the string checks the key itself rather than the exact text, so key order or
            // extra default keys do not break the test.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Data(m_Host.Project.ProviderConfig).ConnectionStr);
            Assert.True(builder.IntegratedSecurity);
            Assert.True(Data(m_Host.Project.ProviderConfig).WindowsAuthentication);
        }

        /// <summary>
        /// A bare host gains the suffix, so "PLANT01" becomes "PLANT01\\WinCC". A name that already
        /// ends with the suffix stays unchanged, so the suffix is never doubled. An empty name
        /// stays empty instead of becoming the bare suffix.
        /// </summary>
        [Theory]
        [InlineData("PLANT01", "PLANT01\\WinCC")]
        [InlineData("PLANT03\\WinCC", "PLANT03\\WinCC")]
        [InlineData("", "")]
        public void ATypedServerNameEndsWithTheWinCCInstanceOnce(string typed, string expected)
        {
            System.Windows.Forms.Control view = Open(m_Host.Project.ProviderConfig);

            Type(ServerNameBox(view), typed);

            // The same value must appear in three places: the server credentials attribute, the
            // Data Source of the stored string, and the box itself after the editor has rewritten
            // it.
            Assert.Equal(expected, SampleProject.Get<IServerCredentialsExt>(m_Host.Project.ProviderConfig).ServerName);
            Assert.Equal(expected, new SqlConnectionStringBuilder(Data(m_Host.Project.ProviderConfig).ConnectionStr).DataSource);
            Assert.Equal(expected, ServerNameBox(view).Text);
        }

        /// <summary>
        /// After CloseAll, a server name set on the model must stay exactly as given. "PLANT09"
        /// keeps no added suffix, which shows that no closed view still reacts and rewrites it.
        /// </summary>
        [Fact]
        public void ClosingTheViewUnhooksTheServerNameListener()
        {
            Open(m_Host.Project.ProviderConfig);
            m_Host.EditorFrameGroup.CloseAll();

            SampleProject.Get<IServerCredentialsExt>(m_Host.Project.ProviderConfig).ServerName = "PLANT09";

            Assert.Equal("PLANT09", SampleProject.Get<IServerCredentialsExt>(m_Host.Project.ProviderConfig).ServerName);
        }

        [Fact]
        public void SwitchingOffWindowsAuthenticationWritesUserAndPassword()
        {
            System.Windows.Forms.Control view = Open(m_Host.Project.ProviderConfig);
            ServerConfiguration server = Find<ServerConfiguration>(view).Single();
            // Index 1 is the user box and index 2 the password box, after the server name box at
            // index 0.
            TextBox user = Find<TextBox>(server)[1];
            TextBox password = Find<TextBox>(server)[2];
            Assert.False(user.Enabled);

            // The user box starts disabled (asserted above), so the check box is cleared before
            // anything is typed.
            Find<CheckBox>(server).Single().Checked = false;
            user.Text = "operator";
            // The semicolon in the password tests quoting. Reading the stored string back must
            // return the whole password, not text cut off at the semicolon.
            password.Text = "pa;ss";

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Data(m_Host.Project.ProviderConfig).ConnectionStr);
            Assert.False(Data(m_Host.Project.ProviderConfig).WindowsAuthentication);
            Assert.False(builder.IntegratedSecurity);
            Assert.Equal("operator", builder.UserID);
            Assert.Equal("pa;ss", builder.Password);
            Assert.True(user.Enabled);

            // Turning Windows authentication back on removes the user ID from the stored string
            // and disables the user box again.
            Find<CheckBox>(server).Single().Checked = true;

            builder = new SqlConnectionStringBuilder(Data(m_Host.Project.ProviderConfig).ConnectionStr);
            Assert.True(builder.IntegratedSecurity);
            Assert.Equal(string.Empty, builder.UserID);
            Assert.False(user.Enabled);
        }

        /// <summary>
        /// In the first case the mask is typed back, so the password already stored in the sample
        /// project must be kept. In the second case a new password replaces it. In both cases the
        /// box shows the mask afterwards.
        /// </summary>
        [Theory]
        [InlineData("Password=********", "idb-secret")]
        [InlineData("Password=new-secret", "new-secret")]
        public void ATypedConnectionStringKeepsAPasswordLeftHidden(string passwordPart, string expectedPassword)
        {
            System.Windows.Forms.Control view = Open(m_Host.Project.ConsumerConfig);

            Type(Find<TextBox>(view).First(), "Data Source=PLANT07\\WinCC;Integrated Security=False;User ID=idb;" + passwordPart);

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Data(m_Host.Project.ConsumerConfig).ConnectionStr);
            Assert.Equal("PLANT07\\WinCC", builder.DataSource);
            Assert.Equal(expectedPassword, builder.Password);
            Assert.Equal("Data Source=PLANT07\\WinCC;Integrated Security=False;User ID=idb;Password=********", Find<TextBox>(view).First().Text);

            // Editing the user box rebuilds the connection string. The data source and the kept
            // password must both survive that rebuild.
            Find<TextBox>(Find<ServerConfiguration>(view).Single())[1].Text = "operator";

            builder = new SqlConnectionStringBuilder(Data(m_Host.Project.ConsumerConfig).ConnectionStr);
            Assert.Equal("PLANT07\\WinCC", builder.DataSource);
            Assert.Equal("operator", builder.UserID);
            Assert.Equal(expectedPassword, builder.Password);
        }
    }
}

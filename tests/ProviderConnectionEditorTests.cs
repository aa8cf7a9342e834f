/*
 * Edits the sample project's provider connections in a host and checks the mapping, OPC item and
 * where statement views. Each test opens a connection with Edit, takes the starter's control,
 * changes its controls and reads the attributes back. Values typed into the mapping view are
 * checked only after another view has been activated and the mapping view activated again. Other
 * tests check that the views follow changes to the model: setting ConnectionInEdit activates the
 * view that fits the connection kind and reloads it, and a changed data type appears in the open
 * combo box.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views;
using WinCCUA.Example;
using Xunit;
using static WinCCUA.Tests.TestHelpers;

namespace WinCCUA.Tests
{
    public class ProviderConnectionEditorTests
    {
        private readonly Host m_Host = NewHost();

        [Fact]
        public void TheMappingViewOfAnSqlConnectionWritesItsColumnWhenVisible()
        {
            m_Host.Edit(m_Host.Project.SqlConnection);
            IViewStarter mapping = View<ProviderMappingTableViewStarter>(m_Host);
            Assert.True(mapping.ViewFrame.Visible);
            ColumnMapping columnMapping = Find<ColumnMapping>(mapping.Control).Single();
            // The UI controls TextBox is written in full because System.Windows.Forms, also
            // imported, has its own TextBox; ComboBox and DataGridView here are the Forms types.
            Assert.Equal("Quantity", Find<Siemens.Automation.UI.Controls.TextBox>(columnMapping).Single().Text);
            Assert.Equal("4-byte signed integer (VT_I4)", Find<ComboBox>(columnMapping).Single().Text);

            Find<Siemens.Automation.UI.Controls.TextBox>(columnMapping).Single().Text = "Weight";
            Find<ComboBox>(columnMapping).Single().SelectedItem = "8-byte real (VT_R8)";
            // Switching to the where view and back is how the test gets the mapping view to write
            // its column and data type.
            View<ProviderWhereStatementViewStarter>(m_Host).ViewFrame.Activate(true);
            mapping.ViewFrame.Activate(true);

            Assert.Equal("Weight", SampleProject.Get<IColumnName>(m_Host.Project.SqlConnection).ColumnName);
            Assert.Equal("8-byte real (VT_R8)", SampleProject.Get<IDataType>(m_Host.Project.SqlConnection).DataType);
            // The connection name follows the new column.
            Assert.Equal("Weight", Name(m_Host.Project.SqlConnection));
            Assert.False(SampleProject.Get<IOPCConnection>(m_Host.Project.SqlConnection).IsOPCConnection);
        }

        [Fact]
        public void TheOpcItemViewOfAnOpcConnectionIsActivatedAndWritesItsItem()
        {
            // The connection is renamed first, so the asserts show that opening the OPC item view
            // renames it after its item.
            SampleProject.Get<ICoreAttributes>(m_Host.Project.OpcConnection).Name = "renamed";

            m_Host.Edit(m_Host.Project.OpcConnection);

            IViewStarter opcItem = View<ProviderOpcItemsViewStarter>(m_Host);
            Assert.True(opcItem.ViewFrame.Visible);
            OpcdaConnectionMapping mapping = Find<OpcdaConnectionMapping>(opcItem.Control).Single();
            Assert.Equal("Line1.Setpoints", Find<Siemens.Automation.UI.Controls.TextBox>(mapping).Single().Text);
            Assert.True(Find<Siemens.Automation.UI.Controls.CheckBox>(mapping).Single().Checked);
            Assert.Equal("Line1.Setpoints", Name(m_Host.Project.OpcConnection));
            Assert.True(SampleProject.Get<IOPCConnection>(m_Host.Project.OpcConnection).IsOPCConnection);

            // The array check box writes to the model at once, with no view switch.
            Find<Siemens.Automation.UI.Controls.CheckBox>(mapping).Single().Checked = false;
            Assert.False(SampleProject.Get<IArrayType>(m_Host.Project.OpcConnection).ArrayType);
        }

        [Fact]
        public void TheWhereStatementViewOffersNoFieldsWithoutADatabaseAndStoresTheStatement()
        {
            m_Host.Edit(m_Host.Project.SqlConnection);
            IViewStarter where = View<ProviderWhereStatementViewStarter>(m_Host);

            where.ViewFrame.Activate(true);

            // Activating the where view leaves the connection name empty.
            Assert.Equal(string.Empty, Name(m_Host.Project.SqlConnection));
            // With no database to query, the field table has its two columns and no rows.
            DataTable fields = (DataTable)Find<DataGridView>(where.Control).Single().DataSource;
            Assert.Equal(new[] { "Fieldname", "DB-Datatype" }, fields.Columns.Cast<DataColumn>().Select(column => column.ColumnName));
            Assert.Equal(0, fields.Rows.Count);

            Find<Siemens.Automation.UI.Controls.TextBox>(where.Control).Single().Text = "Quantity > 10";
            // The statement is stored on the project settings, not on the connection, as soon as
            // the text changes.
            Assert.Equal("Quantity > 10", SampleProject.Get<IWhereStatement>(m_Host.Project.Settings).Statement);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SettingTheConnectionInEditActivatesTheMatchingViewAndReloadsIt(bool isOpc)
        {
            ICoreObject connection = isOpc ? m_Host.Project.OpcConnection : m_Host.Project.SqlConnection;
            m_Host.Edit(connection);
            IViewStarter active = isOpc ? View<ProviderOpcItemsViewStarter>(m_Host) : View<ProviderMappingTableViewStarter>(m_Host);
            // The where view is activated first, so the ConnectionInEdit change has to switch back
            // to the connection's own view.
            View<ProviderWhereStatementViewStarter>(m_Host).ViewFrame.Activate(true);

            SampleProject.Get<ISettingsData>(m_Host.Project.Settings).ConnectionInEdit = "first";

            Assert.True(active.ViewFrame.Visible);
            // Setting a second, different ConnectionInEdit value after changing the column checks
            // that the view reloads from the model: "Reloaded" must appear in its first text box.
            SampleProject.Get<IColumnName>(connection).ColumnName = "Reloaded";
            SampleProject.Get<ISettingsData>(m_Host.Project.Settings).ConnectionInEdit = "second";
            Assert.Equal("Reloaded", Find<Siemens.Automation.UI.Controls.TextBox>(active.Control).First().Text);
        }

        [Fact]
        public void AChangeOfTheConnectionsDataTypeReachesTheOpenView()
        {
            m_Host.Edit(m_Host.Project.SqlConnection);

            // The data type is changed on the model while the view stays open, without reopening
            // it.
            SampleProject.Get<IDataType>(m_Host.Project.SqlConnection).DataType = "Boolean (VT_BOOL)";

            Assert.Equal("Boolean (VT_BOOL)", Find<ComboBox>(View<ProviderMappingTableViewStarter>(m_Host).Control).Single().Text);
        }
    }
}

/*
 * Opens the consumer connection editors of the sample project in a host and checks how the
 * mapping, where and delete views write to the connection objects and to the consumer
 * configuration. Each test starts an edit with m_Host.Edit, finds the view by its starter type,
 * changes the view's controls, and reads the attributes back through SampleProject.Get. Deletes
 * run through the host's command processor. In the confirmation test, a preset message box answer
 * decides whether the delete goes ahead.
 */
using System.Linq;
using ComboBox = System.Windows.Forms.ComboBox;
using Siemens.Automation.CommonServices;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views;
using WinCCUA.Example;
using Xunit;
using static WinCCUA.Tests.TestHelpers;

namespace WinCCUA.Tests
{
    public class ConsumerConnectionEditorTests
    {
        private readonly Host m_Host = NewHost();

        /// <summary>
        /// Read on every access, so it reflects the consumer configuration after a delete or a
        /// change made in a view.
        /// </summary>
        private bool DeletePossible
        {
            get { return SampleProject.Get<IDeleteStatement>(m_Host.Project.ConsumerConfig).DeletePossible; }
        }

        private void DeleteThroughTheHost(ICoreObject coreObject)
        {
            // Runs "Common.Delete" through the command processor loaded from the host's DLC
            // manager, instead of removing the object directly.
            ICommandProcessor processor = (ICommandProcessor)m_Host.WorkingContext.DlcManager.Load("Siemens.Automation.CommonServices.CommandProcessor");
            processor.Execute(processor.CreateCommand("Common.Delete", new[] { coreObject }));
        }

        [Fact]
        public void TheMappingViewSetsTheConsumerDatabaseAndWritesTheMapping()
        {
            // Schema and name are first set to other values. The asserts then show that opening
            // the mapping view resets the schema to "dbo" and renames the connection after its
            // column.
            SampleProject.Get<ISchemaName>(m_Host.Project.ConsumerConfig).Schema = "archive";
            SampleProject.Get<ICoreAttributes>(m_Host.Project.MappingConnection).Name = "renamed";

            m_Host.Edit(m_Host.Project.MappingConnection);

            IViewStarter mapping = View<ConsumerMappingTableViewStarter>(m_Host);
            Assert.True(mapping.ViewFrame.Visible);
            Assert.Equal(DatabaseOptions.SqlServer, SampleProject.Get<IDatabaseProviderConsumerData>(m_Host.Project.ConsumerConfig).DatabaseEnum);
            Assert.Equal("dbo", SampleProject.Get<ISchemaName>(m_Host.Project.ConsumerConfig).Schema);
            Assert.Equal("Amount", Find<TextBox>(Find<ColumnMapping>(mapping.Control).Single()).Single().Text);
            Assert.Equal("Amount", Name(m_Host.Project.MappingConnection));
            // Editing a mapping connection marks the user archive consumer view as that
            // connection's active consumer.
            Assert.Equal(ActiveConsumerView.WinCCUAConsumer, SampleProject.Get<IActiveConsumer>(m_Host.Project.MappingConnection).ActiveConsumer);
        }

        /// <summary>
        /// An empty column gives an empty name, not a bare " (Where)".
        /// </summary>
        [Theory]
        [InlineData("Customer", "Customer (Where)")]
        [InlineData("", "")]
        public void TheWhereViewWritesTheColumnTheDataTypeAndTheWhereName(string column, string expectedName)
        {
            m_Host.Edit(m_Host.Project.WhereConnection);
            IViewStarter where = View<ConsumerWhereStatementViewStarter>(m_Host);
            Assert.True(where.ViewFrame.Visible);
            Assert.Equal("OrderID (Where)", Name(m_Host.Project.WhereConnection));

            ConsumerWhereStatement control = (ConsumerWhereStatement)where.Control;
            Find<ComboBox>(control)[0].Text = column;
            Find<ComboBox>(control)[1].SelectedItem = "Date (VT_DATE)";
            // Activating another view and then the where view again makes the where view lose and
            // regain focus. The written values are checked only after this round trip.
            View<ConsumerMappingTableViewStarter>(m_Host).ViewFrame.Activate(true);
            where.ViewFrame.Activate(true);

            Assert.Equal(column, SampleProject.Get<IColumnName>(m_Host.Project.WhereConnection).ColumnName);
            Assert.Equal("Date (VT_DATE)", SampleProject.Get<IDataType>(m_Host.Project.WhereConnection).DataType);
            // After the where view has been used, the connection's active consumer reads
            // DataPoint.
            Assert.Equal(ActiveConsumerView.DataPoint, SampleProject.Get<IActiveConsumer>(m_Host.Project.WhereConnection).ActiveConsumer);
            Assert.Equal(expectedName, Name(m_Host.Project.WhereConnection));
            // Detaching the frame by setting ViewFrame to null must not throw.
            Assert.Null(Record.Exception(() => where.ViewFrame = null));
        }

        [Fact]
        public void TheDeleteViewBindsTheCheckAndTheValue()
        {
            m_Host.Edit(m_Host.Project.DeleteConnection);
            IViewStarter delete = View<ConsumerDeleteSettingsViewStarter>(m_Host);
            Assert.True(delete.ViewFrame.Visible);
            // The delete connection is named after its column value with " (Delete)" appended.
            // Typing "1" therefore renames it to "1 (Delete)".
            Assert.Equal("660 (Delete)", Name(m_Host.Project.DeleteConnection));
            CheckBox check = Find<CheckBox>(delete.Control).Single();
            TextBox value = Find<TextBox>(delete.Control).Single();
            Assert.True(check.Checked);
            Assert.True(value.Enabled);

            Type(value, "1");

            Assert.Equal("1", SampleProject.Get<IColumnName>(m_Host.Project.DeleteConnection).ColumnName);
            Assert.Equal("1 (Delete)", Name(m_Host.Project.DeleteConnection));
        }

        [Fact]
        public void WithoutADeleteConnectionTheCheckStartsClearedWithTheDefaultValue()
        {
            // The last entry in the connection list is the delete connection. The Yes case below
            // confirms this: deleting it drops the list from 3 to 2 and clears DeletePossible.
            DeleteThroughTheHost(m_Host.Project.ConnectionList.Last());

            // With no delete connection left, editing the where connection still shows a delete
            // view. Its check is cleared, its box is disabled and the box holds the default "660".
            m_Host.Edit(m_Host.Project.WhereConnection);

            IViewStarter delete = View<ConsumerDeleteSettingsViewStarter>(m_Host);
            Assert.False(DeletePossible);
            Assert.False(Find<CheckBox>(delete.Control).Single().Checked);
            Assert.Equal("660", Find<TextBox>(delete.Control).Single().Text);
            Assert.False(Find<TextBox>(delete.Control).Single().Enabled);
        }

        [Theory]
        [InlineData(MessageBoxDialogResult.Yes)]
        [InlineData(MessageBoxDialogResult.No)]
        public void ClearingTheCheckOfTheDeleteConnectionAsksBeforeDeletingIt(MessageBoxDialogResult answer)
        {
            m_Host.Edit(m_Host.Project.DeleteConnection);
            CheckBox check = Find<CheckBox>(View<ConsumerDeleteSettingsViewStarter>(m_Host).Control).Single();
            // The answer is set before the check changes, because clearing the check asks the
            // question straight away; LastText is then checked for the message's opening sentence.
            MessageBox.PresetAnswer = answer;

            check.Checked = false;

            // Yes deletes the delete connection, so the list drops from 3 to 2 and DeletePossible
            // turns false. No keeps the connection and puts the check back on.
            bool yes = answer == MessageBoxDialogResult.Yes;
            Assert.StartsWith("A connection of the connection list is used as delete connection.", MessageBox.LastText);
            Assert.Equal(!yes, DeletePossible);
            Assert.Equal(!yes, check.Checked);
            Assert.Equal(yes ? 2 : 3, m_Host.Project.ConnectionList.Count());
        }

        [Fact]
        public void DeletingTheLastDeleteConnectionClearsTheCheck()
        {
            m_Host.Edit(m_Host.Project.DeleteConnection);
            CheckBox check = Find<CheckBox>(View<ConsumerDeleteSettingsViewStarter>(m_Host).Control).Single();

            // The delete view is already open, so its check must follow a delete made outside the
            // view.
            DeleteThroughTheHost(m_Host.Project.ConnectionList.Last());

            Assert.False(DeletePossible);
            Assert.False(check.Checked);
        }

        [Fact]
        public void SettingTheConnectionInEditActivatesTheViewOfTheActiveConsumer()
        {
            m_Host.Edit(m_Host.Project.WhereConnection);
            // The active consumer and the column are changed first. Setting ConnectionInEdit to
            // "42", the column value, then makes the editor show the delete view and hide the
            // where view.
            SampleProject.Get<IActiveConsumer>(m_Host.Project.WhereConnection).ActiveConsumer = ActiveConsumerView.Delete;
            SampleProject.Get<IColumnName>(m_Host.Project.WhereConnection).ColumnName = "42";

            SampleProject.Get<ISettingsData>(m_Host.Project.Settings).ConnectionInEdit = "42";

            IViewStarter delete = View<ConsumerDeleteSettingsViewStarter>(m_Host);
            Assert.True(delete.ViewFrame.Visible);
            Assert.False(View<ConsumerWhereStatementViewStarter>(m_Host).ViewFrame.Visible);
        }
    }
}

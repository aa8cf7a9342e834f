/*
 * Tests that drive the settings editor through the example host on a fresh sample project. The
 * first test opens the editor with Edit, finds the open settings view and its controls, sets
 * values in them, and checks that the values reach both the settings attributes and the XML
 * export. The second test checks what opening the editor does to the provider configuration and
 * the schema.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Siemens.Automation.CommonServices;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Common;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views;
using WinCCUA.Example;
using Xunit;
using static WinCCUA.Tests.TestHelpers;

namespace WinCCUA.Tests
{
    public class SettingsEditorTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own host and sample
        /// project.
        /// </summary>
        private readonly Host m_Host = NewHost();

        [Fact]
        public void ATableNameTypedInTheSettingsViewIsInTheAttributeAndTheExport()
        {
            Assert.Equal(CommandReturnCodes.Success, m_Host.Edit(m_Host.Project.Settings).ReturnCode);
            var view = View<WinccuaGroupSettingViewStarter>(m_Host);
            Settings settings = Find<Settings>(view.Control).Single();
            Assert.Equal("Settings", view.ViewFrame.Caption);
            Assert.Contains(Find<Siemens.Automation.UI.Controls.Label>(settings), label => label.Text == "WinCC User Archive settings");

            // Find returns controls in tree order, so the first text box is taken as the table
            // name and the last as the trigger item.
            Find<Siemens.Automation.UI.Controls.TextBox>(settings).First().Text = "Batches";
            Find<ComboBox>(settings).Single().SelectedItem = "FirstRowOnly";
            Find<Siemens.Automation.UI.Controls.TextBox>(settings).Last().Text = "BatchDone";

            Assert.Equal("Batches", SampleProject.Get<ITableName>(m_Host.Project.Settings).Table);
            Assert.Equal(ResultOptions.FirstRowOnly, SampleProject.Get<IMultiRowHandling>(m_Host.Project.Settings).ResultOption);
            XmlNode export = (XmlNode)new WinccuaGetXmls().GetProviderSettingsXmlNode(m_Host.Project.Settings);
            // The export is expected to prefix the typed table name with "UA#" and to write
            // FirstRowOnly as "0".
            Assert.Equal("UA#Batches", export["TableName"].InnerText);
            Assert.Equal("0", export["MultiRowsHandling"].InnerText);
            Assert.Equal("BatchDone", export.SelectSingleNode("TriggerProvider/Group/TriggerCondition/TriggerItem").InnerText);
        }

        [Fact]
        public void OpeningTheSettingsSwitchesTheProviderToMSSQLAndTheSchemaToDbo()
        {
            // The schema is set away from "dbo" first, so the assertions below show that Edit
            // itself rewrites both values.
            SampleProject.Get<ISchemaName>(m_Host.Project.Settings).Schema = "production";
            Assert.Equal(DatabaseOptions.WinCCUserArchive, SampleProject.Get<IDatabaseProviderConsumerData>(m_Host.Project.ProviderConfig).DatabaseEnum);

            m_Host.Edit(m_Host.Project.Settings);

            Assert.Equal(DatabaseOptions.MSSQL, SampleProject.Get<IDatabaseProviderConsumerData>(m_Host.Project.ProviderConfig).DatabaseEnum);
            Assert.Equal("dbo", SampleProject.Get<ISchemaName>(m_Host.Project.Settings).Schema);
        }
    }
}

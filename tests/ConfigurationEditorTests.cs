using System.Linq;
using Siemens.Automation.CommonServices;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views;
using WinCCUA.Example;
using Xunit;
using static WinCCUA.Tests.TestHelpers;

namespace WinCCUA.Tests
{
    public class ConfigurationEditorTests
    {
        [Fact]
        public void EditObjectOnTheProviderConfigurationOpensItsView()
        {
            Host host = NewHost();

            CommandResult result = host.Edit(host.Project.ProviderConfig);

            Assert.Equal(CommandReturnCodes.Success, result.ReturnCode);
            var view = View<WinccuaProviderConfigurationViewStarter>(host);
            Assert.IsType<WinccuaConfiguration>(view.Control);
            Assert.True(view.ViewFrame.Visible);
            Assert.Single(Find<ServerConfiguration>(view.Control));
        }
    }
}

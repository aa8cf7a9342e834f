using Siemens.Automation.CommonServices;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using System;
namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.CommandTargets
{
    /// <summary>
    /// Command handler for the 'edit' command of the logging.
    /// </summary>
    public class WinccuaSettingsCommandTarget : CommandTargetBase
    {
        /// <summary>
        /// shows the settings view.
        /// </summary>
        private const string m_SettingsView = "WinCC UA Settings View";

        /// <summary>
        /// Excutes the specified command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">command</exception>
        public override CommandResult Execute(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            // Starts as Unexecuted, so any command ID other than the edit command is handed back
            // as not handled.
            CommandResult result = new CommandResult(CommandReturnCodes.Unexecuted);
            switch (command.CommandID)
            {
                case "Application.EditObject":
                    // The result is passed by ref so that LoadSettingsView can replace the
                    // Unexecuted code.
                    LoadSettingsView(command, ref result, WinccuaConstants.WinCCUASettingsView, m_SettingsView, "WinCCUA_SettingsShortResX");

                    break;
            }
            return result;
        }
    }
}

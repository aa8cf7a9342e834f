using Siemens.Automation.CommonServices;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using System;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.CommandTargets
{
    /// <summary>
    /// Command target, which opens the consumer configuration view. with its tabs having the main configuration task
    /// </summary>
    public class WinccuaConsumerConfigCommandTarget : CommandTargetBase
    {

        /// <summary>
        /// Name of the WinCC Unified Consumer configuration view
        /// </summary>
        private const string m_WinCCUAConsView = "WinCC UA Consumer Configuration View";

        /// <summary>
        /// Is called when a command is invoked.
        /// </summary>
        /// <param name="command">Command which invoked this command target</param>
        /// <returns>
        /// A command result object with interpreted data
        /// </returns>
        public override CommandResult Execute(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            // Any command ID other than "Application.EditObject" leaves the result Unexecuted.
            CommandResult commandResult = new CommandResult(CommandReturnCodes.Unexecuted);

            switch (command.CommandID)
            {
                case "Application.EditObject":
                    // The result is passed by ref so the called method can set its return code.
                    LoadConfigurationView(command, ref commandResult, WinccuaConstants.WinCCUAConsumerView, m_WinCCUAConsView, true);
                    break;
            }

            return commandResult;
        }
    }
}

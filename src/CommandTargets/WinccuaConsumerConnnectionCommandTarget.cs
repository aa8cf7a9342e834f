using Siemens.Automation.Basics;
using Siemens.Automation.CommonServices;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using System;
using System.Globalization;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.CommandTargets
{
    /// <summary>
    /// Command target, which opens the corresponding connection views with open where/delete functionalities
    /// </summary>
    public class WinccuaConsumerConnnectionCommandTarget : CommandTargetBase
    {
        /// <summary>
        /// Name of the WinCC Unified Consumer mapping view
        /// </summary>
        private const string m_ConsumerMappingView = "WinCC UA Consumer Mapping View";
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
                    LoadWinCCUAConsConnView(command, ref commandResult);
                    break;
            }

            return commandResult;
        }

        /// <summary>
        /// Load configuration view
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="commandResult">The command result.</param>
        private void LoadWinCCUAConsConnView(ICommand command, ref CommandResult commandResult)
        {
            ICoreObject consumerConnection = CommandHelper.GetSingleCommandObject<ICoreObject>(command);

            // A missing command object raises an exception instead of returning Unexecuted.
            if (consumerConnection == null)
            {
                // The en-US culture keeps the message format the same on every machine.
                throw new AutomationException(
                    string.Format(CultureInfo.CreateSpecificCulture("en-US"), "Command '{0}' must contain a command object of type '{1}'.", command.CommandID, typeof(ICoreObject)));
            }

            // The command must carry an IEditorFrameGroup under the "EditorFrameGroup" argument,
            // because it is used without a test.
            IEditorFrameGroup view = command.Arguments["EditorFrameGroup"] as IEditorFrameGroup;

            // The mapping table, WHERE statement and delete settings views all open for the same
            // consumer connection.
            view.Show(WinccuaConstants.WinCCUAConsumerConnectionMappingTableView, consumerConnection);
            view.Show(WinccuaConstants.WinCCUAConsumerConnectionWhereStatementView, consumerConnection);
            view.Show(WinccuaConstants.WinCCUAConsumerConnectionDeleteSettingsView, consumerConnection);

            // Success is set only after all three views were shown.
            commandResult.ReturnCode = CommandReturnCodes.Success;
        }
    }
}

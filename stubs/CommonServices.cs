// Stands in for the host framework: commands and the command processor (Siemens.Automation.CommonServices).
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrameServices;

namespace Siemens.Automation.CommonServices
{
    /// <summary>
    /// The outcome of a command.
    /// </summary>
    public enum CommandReturnCodes
    {
        /// <summary>No target executed the command.</summary>
        Unexecuted,
        /// <summary>The command was executed.</summary>
        Success
    }

    /// <summary>
    /// A command with its objects and arguments.
    /// </summary>
    public interface ICommand
    {
        /// <summary>The command's identifier, e.g. "Application.EditObject".</summary>
        string CommandID { get; }

        /// <summary>The command's named arguments.</summary>
        IDictionary<string, object> Arguments { get; }

        /// <summary>The objects the command works on.</summary>
        IList<ICoreObject> CommandObjects { get; }
    }

    /// <summary>
    /// Creates and executes commands.
    /// </summary>
    public interface ICommandProcessor
    {
        /// <summary>Creates a command for the given objects.</summary>
        ICommand CreateCommand(string commandId, IEnumerable<ICoreObject> commandObjects);

        /// <summary>Executes a command.</summary>
        CommandResult Execute(ICommand command);
    }

    /// <summary>
    /// The result of executing a command.
    /// </summary>
    public class CommandResult
    {
        /// <summary>Creates a result with its return code.</summary>
        public CommandResult(CommandReturnCodes returnCode)
        {
            ReturnCode = returnCode;
        }

        /// <summary>The return code.</summary>
        public CommandReturnCodes ReturnCode { get; set; }
    }

    /// <summary>
    /// A command of the host.
    /// </summary>
    public class Command : ICommand
    {
        /// <summary>Creates a command for the given objects.</summary>
        public Command(string commandId, IEnumerable<ICoreObject> commandObjects)
        {
            CommandID = commandId;
            CommandObjects = commandObjects.ToList();
            Arguments = new Dictionary<string, object>();
        }

        /// <summary>The command's identifier.</summary>
        public string CommandID { get; private set; }

        /// <summary>The command's named arguments.</summary>
        public IDictionary<string, object> Arguments { get; private set; }

        /// <summary>The objects the command works on.</summary>
        public IList<ICoreObject> CommandObjects { get; private set; }
    }

    /// <summary>
    /// The host's command processor: executes "Common.Delete".
    /// </summary>
    public class CommandProcessor : ICommandProcessor
    {
        /// <summary>Creates a command for the given objects.</summary>
        public ICommand CreateCommand(string commandId, IEnumerable<ICoreObject> commandObjects)
        {
            return new Command(commandId, commandObjects);
        }

        /// <summary>Executes "Common.Delete" on its objects; other commands stay unexecuted.</summary>
        public CommandResult Execute(ICommand command)
        {
            if (command.CommandID != "Common.Delete")
            {
                return new CommandResult(CommandReturnCodes.Unexecuted);
            }
            foreach (CoreObject coreObject in command.CommandObjects.OfType<CoreObject>())
            {
                coreObject.Delete();
            }
            return new CommandResult(CommandReturnCodes.Success);
        }
    }
}

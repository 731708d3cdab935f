/*
 * Process-wide registry that maps each CommandName to one Command instance. AddCommand fills it
 * and GetCommand reads from it.
 */
using System;
using System.Collections.Generic;

namespace ExportImportTool.MVP
{
    class CommandManager
    {
        private static readonly Dictionary<CommandName, Command> commands = new Dictionary<CommandName, Command>();
        public static void AddCommand(Command command)
        {
            // Dictionary.Add throws ArgumentException if a command with the same Name is already
            // registered.
            commands.Add(command.Name, command);
        }

        public static Command GetCommand(CommandName commandName)
        {
            if (commands.ContainsKey(commandName))
                return commands[commandName];

            // An unregistered name throws, and the message includes the enum member's name.
            throw new Exception(string.Format("Command with specified name ({0}) was not created.", (Enum.GetName(typeof (CommandName), commandName))));
        }
    }
}

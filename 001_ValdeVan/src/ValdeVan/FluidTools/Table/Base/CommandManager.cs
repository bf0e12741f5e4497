using System;
using System.Collections;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>Command manager class.</summary>
    public class CommandManager : ICommandManager
    {
        private readonly Stack m_UndoStack = new Stack();
        private readonly Stack m_RedoStack = new Stack();


        /// <summary>Event that is raised when a command is executed successfully.</summary>
        public event EventHandler CommandExecuted;


        /// <summary>Execute a command.</summary>
        public void ExecuteCommand(ICommand command)
        {
            try
            {
                // A new successful command makes the redo history invalid.
                if (Execute(command))
                {
                    m_RedoStack.Clear();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Event raiser for CommandExecuted event.</summary>
        protected virtual void OnCommandExecuted()
        {
            CommandExecuted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Undoes last command.</summary>
        public void Undo()
        {
            if (CanUndo())
            {
                // The command goes onto the redo stack before Undo runs, so it stays there even if
                // Undo throws.
                IUndoCommand command = (IUndoCommand)m_UndoStack.Pop();
                m_RedoStack.Push(command);
                command.Undo();
                OnCommandExecuted();
            }
        }

        /// <summary>Redoes last command.</summary>
        public void Redo()
        {
            if (CanRedo())
            {
                ICommand command = (ICommand)m_RedoStack.Pop();
                // Redo goes through Execute, which puts undoable commands back on the undo stack
                // but keeps the rest of the redo stack.
                Execute(command);
            }
        }

        /// <summary>Returns true iff undo is possible.</summary>
        public bool CanUndo()
        {
            return m_UndoStack.Count > 0;
        }

        /// <summary>Returns true iff redo is possible.</summary>
        public bool CanRedo()
        {
            return m_RedoStack.Count > 0;
        }

        /// <summary>Executes given command and handles undo-stack.</summary>
        private bool Execute(ICommand command)
        {
            if (command == null)
            {
                return false;
            }

            if (!command.Execute())
            {
                return false;
            }

            // Commands that cannot be undone still run but are not recorded.
            if (command is IUndoCommand)
            {
                m_UndoStack.Push(command);
            }

            OnCommandExecuted();
            return true;
        }
    }
}

using System;
using System.Collections.Generic;

namespace ValdeVan.FluidTools.Table.Base
{
    /// <summary>
    /// Runs a fixed array of commands as one undoable step. Null entries are allowed and skipped,
    /// but at least one entry must be non-null.
    /// </summary>
    public class MacroCommand : FormulaCommandBase, ICommand
    {
        private ICommand[] m_CommandList;
        private List<FormulaCommandBase> m_TraceableCommandList;

        /// <summary>
        /// Creates a new instance of the MacroCommand class. Null is returned
        /// if there is a problem.
        /// </summary>
        public static MacroCommand Create(ICommand[] commands)
        {
            try
            {
                // A null array, or an array holding only nulls, gives null rather than an empty
                // macro.
                if (commands != null)
                { // Check if list contains non null elements
                    bool contains = false;
                    foreach (ICommand command in commands)
                    {
                        if (command != null)
                        {
                            contains = true;
                            break;
                        }
                    }

                    if (contains)
                    {
                        // The array is kept by reference, so later changes the caller makes to it
                        // show up here.
                        return new MacroCommand(commands);
                    }
                }
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// Initializes a new instance of the MacroCommand class.
        /// Do not use this ctor, use Create so that exceptions can be handled.
        /// </summary>
        private MacroCommand(ICommand[] commands)
        {
            m_CommandList = commands;
        }

        #region ICommand Members

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <returns>True if sucessful; otherwise false.</returns>
        public bool Execute()
        {
            try
            {
                // Rebuilt on each Execute so that Undo reverts only the commands that reported
                // success on the latest run.
                m_TraceableCommandList = new List<FormulaCommandBase>();
                for (int i = 0; i < m_CommandList.Length; ++i)
                {
                    if (m_CommandList[i] != null)
                    {
                        // A command that returns false, or that is not a FormulaCommandBase, is
                        // never undone by this macro.
                        if (m_CommandList[i].Execute() &&
                            m_CommandList[i] is FormulaCommandBase)
                        {
                            m_TraceableCommandList.Add((FormulaCommandBase)m_CommandList[i]);
                        }
                    }
                }

                // Returns true even when every child command failed. An exception stops the loop,
                // and the commands already run stay applied.
                return true;
            }
            catch (Exception)
            { }

            return false;
        }

        /// <summary>
        /// Undoes the command.
        /// </summary>
        public void Undo()
        {
            try
            {
                // Null until Execute has run, so Undo before Execute does nothing.
                if (m_TraceableCommandList != null)
                {
                    // Undo in reverse order
                    for (int i = m_TraceableCommandList.Count - 1; i >= 0; --i)
                    {
                        if (m_TraceableCommandList[i] != null)
                        {
                            // If one child Undo throws, the catch below ends the loop, and the
                            // earlier commands in the list are not undone.
                            m_TraceableCommandList[i].Undo();
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        #endregion
    }
}

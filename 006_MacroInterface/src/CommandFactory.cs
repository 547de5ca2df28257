/*
 * Loads a macro script into a shared Sequencer, turns the returned handle into an id, and wraps
 * that id in a command whose type the action flags choose.
 */
using System;
using System.IO;

namespace MacroInterface
{
    public class CommandFactory
    {
        public Sequencer m_sequencer { get; set; }

        public CommandFactory(Sequencer sequencer)
        {
            m_sequencer = sequencer;
        }

        public void ClearAllMacros()
        {
            m_sequencer.ClearAll();
        }

        public MacroCommand CreateMacroCommand(StreamReader file, ActionFlags flags = ActionFlags.None)
        {
            System.IntPtr macro = m_sequencer.AddFile(file);
            int id = m_sequencer.GetMacroId(macro);
            MacroCommand Command = null;
            // The result stays null when the id is -1 or when flags equal neither case, such as
            // any combined value.
            if (id != -1)
            {
                switch (flags)
                {
                    case ActionFlags.None:
                        Command = new MacroCommand(m_sequencer, id);
                        break;
                    case ActionFlags.Minimize:
                        Command = new MacroCommandMinimise(m_sequencer, id);
                        break;
                }
            }
            return Command;
        }

    }
}

/*
 * An ICommand that runs one stored macro id on its Sequencer; it always reports executable and
 * ignores the command parameter.
 */
using System;
using System.Windows.Input;

namespace MacroInterface
{
    public class MacroCommand : ICommand
    {
        public Sequencer m_sequencer { get; set; }
        public int m_id { get; set; }
        public event EventHandler CanExecuteChanged;

        public MacroCommand(Sequencer sequencer, int id)
        {
            m_sequencer = sequencer;
            m_id = id;
        }

        public bool CanExecute(object parameters)
        {
            return true;
        }

        /// <summary>
        /// Virtual so subclasses can add behaviour around the run.
        /// </summary>
        public virtual void Execute(object parameter)
        {
            m_sequencer.ExecuteMacroId(m_id);
        }
    }
}

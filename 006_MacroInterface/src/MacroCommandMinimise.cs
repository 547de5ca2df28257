namespace MacroInterface
{
    /// <summary>
    /// Hides the active window first, then plays the macro.
    /// </summary>
    public class MacroCommandMinimise : MacroCommand
    {
        public MacroCommandMinimise(Sequencer sequencer, int id) : base(sequencer, id)
        {
        }

        public override void Execute(object parameter)
        {
            WindowHelpers.Minimize();
            base.Execute(parameter);
        }
    }
}

using System.IO;
using MacroInterface;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Macro scripts played through the macro engine's stand-in, which writes each played action
    /// to NativeStubs.PlayFile.
    /// </summary>
    public class MacroInterfaceTests : TempFolder
    {
        private readonly Sequencer _Sequencer = new Sequencer();
        private readonly CommandFactory _Factory;

        public MacroInterfaceTests()
        {
            _Sequencer.Create();
            _Factory = new CommandFactory(_Sequencer);
            File.WriteAllText(NativeStubs.PlayFile, "");
        }

        private MacroCommand Command(string script, ActionFlags flags = ActionFlags.None)
        {
            using (StreamReader reader = new StreamReader(WriteFile("script.txt", script)))
                return _Factory.CreateMacroCommand(reader, flags);
        }

        private static string[] Played()
        {
            return File.ReadAllLines(NativeStubs.PlayFile);
        }

        [Fact]
        public void ScriptPlaysItsActionsInOrderWithoutBlankOrUnknownLines()
        {
            // A blank line, the unknown "Jump C" and a bare "Down" play nothing; the "\r" and
            // surrounding spaces are stripped, and AppExec keeps its quoted path and argument.
            MacroCommand command = Command("Down LCtrl\nDown C\n\nJump C\nUp C\r\n  Up LCtrl  \nDown\nAppExec \"C:\\Apps\\notepad.exe\" a.txt\n");

            Assert.IsType<MacroCommand>(command);
            command.Execute(null);

            Assert.Equal(new[] { "Down LCtrl", "Down C", "Up C", "Up LCtrl", "AppExec \"C:\\Apps\\notepad.exe\" a.txt" }, Played());
        }

        [Fact]
        public void FlagsChooseTheCommand()
        {
            // The Minimize flag gives a MacroCommandMinimise, and flag value 2 gives null.
            Assert.IsType<MacroCommandMinimise>(Command("Down A\n", ActionFlags.Minimize));
            Assert.Null(Command("Down A\n", (ActionFlags)2));
        }

        [Fact]
        public void ClearedMacroPlaysNothing()
        {
            MacroCommand first = Command("Down A\n");
            MacroCommand second = Command("Up B\n");
            second.Execute(null);
            // After ClearAllMacros neither command plays, so only "Up B", executed before
            // clearing, is recorded.
            _Factory.ClearAllMacros();

            first.Execute(null);
            second.Execute(null);

            Assert.Equal(new[] { "Up B" }, Played());
        }

        public override void Dispose()
        {
            // The sequencer is deleted before the play file it wrote to is removed.
            _Sequencer.Delete();
            File.Delete(NativeStubs.PlayFile);
            base.Dispose();
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Commands;
using Xunit;

namespace VelveFen.Tests
{
    public class CoreCommandMapTests
    {
        static ICommandMap LoadShipped()
        {
            // "Command.xml" is a relative path, so the current directory must be the test's base
            // directory.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            ICommandMap map = CoreClassFactory.CreateCommandMapEmpty();
            map.LoadCommands("Command.xml");
            return map;
        }

        [Fact]
        public void ShippedHotkeysMapToCommandsThroughTheAllowListAndTheEditionGate()
        {
            Assert.Equal("VelveFen.Cipher.Core.Commands.ExitCommand", LoadShipped()["Exit"].Type);
            // F12 maps to Exit only when the first flag is set.
            Assert.False(CoreClassFactory.CreateCommandMap(Keys.F12, false, false, false, IntPtr.Zero).IsCommandMapped);

            ICommandMap exit = CoreClassFactory.CreateCommandMap(Keys.F12, true, false, false, IntPtr.Zero);
            using (ICommand command = exit.CreateCommand())
            {
                Assert.IsType<ExitCommand>(command);
                Assert.True(command.IsAllowed);
                // Exit is not a translator-version command.
                Assert.False(exit.TranslatorVersion);
            }
        }

        [Fact]
        public void LoadShortcutsAddsTenFormsPerLineAndKeepsTheFirstDefinition()
        {
            // A unique code, so entries already loaded cannot collide with it.
            string code = "q" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = Path.GetTempFileName();
            // The second line repeats the code and is ignored, since the first definition is kept.
            // The third line has an extra field and adds nothing.
            File.WriteAllLines(file, new[] { code + ",alpha", code + ",beta", code + "x,a,b" });
            ICommandMap map = CoreClassFactory.CreateCommandMapEmpty();
            int before = map.Shortcuts.Count;
            map.LoadShortcuts(file);
            File.Delete(file);

            // One accepted line adds ten forms. For example, "alpha" appears under the code, the
            // code followed by ":", and "{" followed by the code.
            Assert.Equal(before + 10, map.Shortcuts.Count);
            Assert.Equal(map.Shortcuts.Count, map.ShortcutKeys.Count);
            Assert.Equal(map.ShortcutKeys.Count, map.ShortcutValues.Count);
            Assert.Equal("alpha", map.Shortcuts[code]);
            Assert.Equal("alpha:", map.Shortcuts[code + ":"]);
            Assert.Equal("{alpha", map.Shortcuts["{" + code]);
            Assert.False(map.Shortcuts.ContainsKey(code + "x"));
        }

        [Fact]
        public void SavedCommandsLoadBackAsTheSameMap()
        {
            ICommandMap map = LoadShipped();
            string[] before = map.AllList.Select(Describe).ToArray();
            string file = Path.GetTempFileName();
            map.SaveCommands(file);
            map.LoadCommands(file);
            File.Delete(file);
            // Saving and reloading must give every command the same key, modifiers, name,
            // description, type and assembly.
            Assert.Equal(before, map.AllList.Select(Describe).ToArray());
        }

        static string Describe(CommandSettings s)
        {
            return string.Join("|", s.Key, s.Shift, s.Ctrl, s.Alt, s.Name, s.Desc, s.Type, s.Assembly);
        }

        [Fact]
        public void SoftwareIsNotPaidForWithoutTheMachineKey()
        {
            ICommandMap map = LoadShipped();
            Assert.Equal("", map.LicenseKey);
            Assert.False(map.isSoftwarePaidFor());
        }
    }
}

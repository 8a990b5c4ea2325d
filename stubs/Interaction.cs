// Stand-in for Microsoft.VisualBasic.Interaction.InputBox, which needs Windows Forms and throws
// PlatformNotSupportedException on .NET for Linux. Compiled into the game, this type takes the
// framework's place (warning CS0436) and asks in the terminal instead.
using System;

namespace Microsoft.VisualBasic
{
    public static class Interaction
    {
        /// <summary>
        /// Writes the title and prompt to the console and reads the answer; at the end of input it
        /// returns "", as InputBox does on Cancel.
        /// </summary>
        public static string InputBox(string prompt, string title)
        {
            Console.WriteLine(title);
            Console.Write(prompt);
            return Console.ReadLine() ?? "";
        }
    }
}

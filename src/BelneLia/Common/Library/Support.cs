using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace BelneLia.Common.Library
{
    /// <summary>
    /// Helpers shared by the programs
    /// </summary>
    public static class Support
    {
        /// <summary>
        /// Shows a message box over the owner
        /// </summary>
        public static DialogResult MessageBoxShow(IWin32Window owner, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        /// <summary>
        /// The path of the file an assembly was loaded from
        /// </summary>
        public static string Location(Assembly assembly)
        {
            return assembly.Location;
        }

        /// <summary>
        /// Turns a name into a token usable in a file name: each character a file name cannot hold, and each
        /// white space, becomes an underscore
        /// </summary>
        public static string TokeniseText(string text)
        {
            StringBuilder token = new StringBuilder(text ?? string.Empty);
            char[] invalid = Path.GetInvalidFileNameChars();
            for (int i = 0; i < token.Length; i++)
            {
                if (Array.IndexOf(invalid, token[i]) >= 0 || char.IsWhiteSpace(token[i]))
                {
                    token[i] = '_';
                }
            }
            return token.ToString();
        }

        /// <summary>
        /// Turns a name into a valid file name, keeping spaces: each character a file name cannot hold becomes an
        /// underscore
        /// </summary>
        public static string SafeFileName(string name)
        {
            StringBuilder safe = new StringBuilder(name ?? string.Empty);
            char[] invalid = Path.GetInvalidFileNameChars();
            for (int i = 0; i < safe.Length; i++)
            {
                if (Array.IndexOf(invalid, safe[i]) >= 0)
                {
                    safe[i] = '_';
                }
            }
            return safe.ToString();
        }

        /// <summary>
        /// Parses the name of an enum value, ignoring case; gives the default when the text names no value
        /// </summary>
        public static object ParseEnum(Type enumType, string value, object defaultValue)
        {
            if (!string.IsNullOrEmpty(value))
            {
                foreach (string name in Enum.GetNames(enumType))
                {
                    if (string.Equals(name, value.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        return Enum.Parse(enumType, name);
                    }
                }
            }
            return defaultValue;
        }
    }
}

using System.Collections.Generic;
using System.IO;

namespace cwLanguage
{
    /// <summary>
    /// The string table: each text is read by its number from strings.txt, embedded in the
    /// assembly as one "id TAB text" line per entry.
    /// </summary>
    public static class clsLanguage
    {
        private static Dictionary<int, string> texts;

        public static string langStr(int id)
        {
            if (texts == null)
            {
                texts = new Dictionary<int, string>();
                using (Stream stream = typeof(clsLanguage).Assembly.GetManifestResourceStream("cwLanguage.strings.txt"))
                using (StreamReader reader = new StreamReader(stream))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] parts = line.Split(new char[] { '\t' }, 2);
                        if (parts.Length == 2)
                            texts[int.Parse(parts[0])] = parts[1];
                    }
                }
            }
            string text;
            return texts.TryGetValue(id, out text) ? text : "";
        }

        /// <summary>
        /// The text with arg in place of its "%1" placeholder.
        /// </summary>
        public static string langStr(int id, ref string arg)
        {
            return langStr(id).Replace("%1", arg);
        }
    }
}

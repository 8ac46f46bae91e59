// Stand-in for the game's message manager, which can't be had here: reads the message table that
// ships with src/ (Messages.tsv, one "ID<TAB>text" a line).
using System;
using System.Collections.Generic;
using System.IO;
using HeavisideCreations.Message;

namespace Fensalix.Coffee.Scene
{
    internal sealed class MessageTable : IMessageManager
    {
        private const string c_FileName = "Messages.tsv";

        private readonly Dictionary<string, string> m_Texts = new Dictionary<string, string>();

        public MessageTable()
        {
            foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, c_FileName)))
            {
                var tab = line.IndexOf('\t');
                if (tab > 0)
                {
                    m_Texts[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
        }

        /// <summary>
        /// The text of the id; an id missing from the table is an error of the table.
        /// </summary>
        public string Get(string messageId)
        {
            if (!m_Texts.TryGetValue(messageId, out var text))
            {
                throw new KeyNotFoundException($"{messageId} is not in {c_FileName}.");
            }

            return text;
        }
    }
}

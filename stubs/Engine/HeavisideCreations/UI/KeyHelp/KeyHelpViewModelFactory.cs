// Stand-in for the HeavisideCreations studio framework, which can't be had here: the key help view models.
using System;
using System.Collections.Generic;
using System.Linq;
using HeavisideCreations.Input;
using HeavisideCreations.Sts;
using UnityEngine;

namespace HeavisideCreations.UI.KeyHelp
{
    /// <summary>
    /// Makes the view model of one key help entry: the message id of its text under "MessageId",
    /// and the names of its keys under "Keys".
    /// </summary>
    public static class KeyHelpViewModelFactory
    {
        /// <summary>
        /// Key help for the <see cref="Key"/>s of these numbers.
        /// </summary>
        public static IViewModel Create(string messageId, params int[] keys)
        {
            return new KeyHelpViewModel(messageId, keys.Select(key => ((Key)key).ToString()));
        }

        public static IViewModel Create(string messageId, KeyType keyType)
        {
            return new KeyHelpViewModel(messageId, new[] { keyType.ToString() });
        }

        public static IViewModel Create(string messageId, KeyCode keyCode)
        {
            return new KeyHelpViewModel(messageId, new[] { keyCode.ToString() });
        }

        /// <summary>
        /// Key help for the <see cref="GamepadButtonIcon"/>s of these numbers.
        /// </summary>
        public static IViewModel CreateSpecial(string messageId, params int[] icons)
        {
            return new KeyHelpViewModel(messageId, icons.Select(icon => ((GamepadButtonIcon)icon).ToString()));
        }

        private sealed class KeyHelpViewModel : IViewModel
        {
            private readonly Dictionary<string, object> m_Args;

            public KeyHelpViewModel(string messageId, IEnumerable<string> keys)
            {
                m_Args = new Dictionary<string, object>
                {
                    { "MessageId", messageId },
                    { "Keys", keys.ToArray() },
                };
            }

            public IReadOnlyDictionary<string, object> ExposeArgs()
            {
                return m_Args;
            }
        }
    }
}

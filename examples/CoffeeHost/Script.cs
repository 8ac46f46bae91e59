using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using HeavisideCreations.Input;
using HeavisideCreations.Time;

using UnityEngine;

namespace Fensalix.Coffee.Host
{
    /// <summary>
    /// The input script, one step a line, played as frames of 1/60 s: each frame sets the device
    /// input, advances the engine's player loop, then ticks the caller.
    /// </summary>
    internal sealed class Script
    {
        #region Fields

        private const float c_FrameSeconds = 1f / 60f;

        private readonly List<Step> m_Steps = new List<Step>();

        private readonly DeviceInput m_Input;

        /// <summary>
        /// The step to play next; a later <see cref="Play"/> goes on from here.
        /// </summary>
        private int m_Position;

        private DeviceInputType m_InputType = DeviceInputType.KeyboardMouse;

        /// <summary>
        /// Degrees clockwise from straight up, kept between stick lines so the handle follows.
        /// </summary>
        private double m_StickAngle;

        #endregion

        #region Methods

        /// <summary>
        /// Reads all lines; one that can't be read is reported with its number and skipped.
        /// </summary>
        public Script(TextReader reader, TextWriter output, DeviceInput input)
        {
            m_Input = input;
            var line = reader.ReadLine();
            for (var number = 1; line != null; number++, line = reader.ReadLine())
            {
                var words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var step = words.Length == 0 ? null : Parse(words);
                if (step != null)
                {
                    m_Steps.Add(step);
                }
                else if (words.Length > 0)
                {
                    output.WriteLine($"line {number}: cannot read '{line}'");
                }
            }
        }

        /// <summary>
        /// Plays frames until <paramref name="isDone"/> holds after a frame (the rest of that step
        /// is dropped) or the script ends; returns whether it is done. A pause step pauses
        /// <paramref name="pausable"/>, if any, while its frames still advance.
        /// </summary>
        public bool Play(Func<bool> isDone, Action<float> tick, IPausable pausable)
        {
            while (m_Position < m_Steps.Count && !isDone())
            {
                var step = m_Steps[m_Position++];
                var frames = (int)Math.Round(step.Seconds / c_FrameSeconds);
                if (step.IsStick || step.Keys.Count + step.KeyCodes.Count > 0)
                {
                    m_InputType = step.IsStick ? DeviceInputType.Gamepad : DeviceInputType.KeyboardMouse;
                }

                if (step.IsPause)
                {
                    pausable?.SetPausing(true);
                }

                for (var i = 0; i < frames * Math.Max(step.Times, 1) && !isDone(); i++)
                {
                    var isPressed = step.Times == 0 || i % frames == 0;
                    var radians = m_StickAngle * Math.PI / 180.0;
                    m_Input.SetFrame(
                        isPressed ? step.Keys : new List<int>(),
                        isPressed ? step.KeyCodes : new List<KeyCode>(),
                        step.IsStick ? new Vector2((float)Math.Sin(radians), (float)Math.Cos(radians)) : new Vector2(0f, 0f),
                        m_InputType);
                    PlayerLoop.Advance(c_FrameSeconds, m_Input);
                    tick?.Invoke(c_FrameSeconds);
                    m_StickAngle = step.IsStick ? (m_StickAngle + step.DegreesPerSecond * c_FrameSeconds) % 360.0 : m_StickAngle;
                }

                if (step.IsPause)
                {
                    pausable?.SetPausing(false);
                }
            }

            return isDone();
        }

        /// <summary>
        /// `KEYS SECONDS [TIMES]`, `stick DEGREES_PER_SECOND SECONDS` or `pause SECONDS`; null when
        /// the words are none of them.
        /// </summary>
        private static Step Parse(string[] words)
        {
            var step = new Step { IsPause = words[0] == "pause", IsStick = words[0] == "stick" };
            if (step.IsPause)
            {
                return words.Length == 2 && TryNumber(words[1], out step.Seconds) ? step : null;
            }

            if (step.IsStick)
            {
                return words.Length == 3 && TryNumber(words[1], out step.DegreesPerSecond) && TryNumber(words[2], out step.Seconds) ? step : null;
            }

            if (words.Length < 2 || words.Length > 3 || !TryNumber(words[1], out step.Seconds)
                || (words.Length == 3 && (!int.TryParse(words[2], NumberStyles.None, CultureInfo.InvariantCulture, out step.Times) || step.Times == 0)))
            {
                return null;
            }

            foreach (var name in words[0] == "-" ? Array.Empty<string>() : words[0].Split(','))
            {
                // Names only: Enum.TryParse would take a number too.
                var isName = name.Length > 0 && char.IsLetter(name[0]);
                if (isName && Enum.TryParse<Key>(name, out var key))
                {
                    step.Keys.Add((int)key);
                }
                else if (isName && Enum.TryParse<KeyCode>(name, out var keyCode))
                {
                    step.KeyCodes.Add(keyCode);
                }
                else
                {
                    return null;
                }
            }

            return step;
        }

        private static bool TryNumber(string word, out float value)
        {
            return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0f;
        }

        #endregion

        /// <summary>
        /// One line of the script; Times 0 holds the keys for the whole step.
        /// </summary>
        private sealed class Step
        {
            public readonly List<int> Keys = new List<int>();
            public readonly List<KeyCode> KeyCodes = new List<KeyCode>();
            public float Seconds;
            public float DegreesPerSecond;
            public int Times;
            public bool IsStick;
            public bool IsPause;
        }
    }
}

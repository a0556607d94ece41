// Stand-in for the XNA Framework 3.1 gamepads (Microsoft.Xna.Framework.Input): the pads' state
// comes from the lines of pad presses that Game.Run reads from standard input.
using System;
using System.Globalization;

namespace Microsoft.Xna.Framework.Input
{
    [Flags]
    public enum Buttons
    {
        A = 1,
        B = 2,
        X = 4,
        Back = 8,
        Start = 16,
        DPadUp = 32,
        DPadDown = 64,
        LeftTrigger = 128,
        RightTrigger = 256
    }

    public enum ButtonState
    {
        Released,
        Pressed
    }

    public struct GamePadButtons
    {
        public ButtonState A;
        public ButtonState Back;
        public ButtonState Start;
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left;
    }

    public struct GamePadState
    {
        Buttons held;
        public GamePadThumbSticks ThumbSticks;

        public GamePadState(Buttons held, Vector2 leftStick)
        {
            this.held = held;
            ThumbSticks.Left = leftStick;
        }

        /// <summary>
        /// Only A, Back and Start are filled in, whereas XNA's GamePadButtons also reports B, X and
        /// the other buttons.
        /// </summary>
        public GamePadButtons Buttons
        {
            get
            {
                GamePadButtons buttons = new GamePadButtons();
                buttons.A = IsButtonDown(Input.Buttons.A) ? ButtonState.Pressed : ButtonState.Released;
                buttons.Back = IsButtonDown(Input.Buttons.Back) ? ButtonState.Pressed : ButtonState.Released;
                buttons.Start = IsButtonDown(Input.Buttons.Start) ? ButtonState.Pressed : ButtonState.Released;
                return buttons;
            }
        }

        public bool IsButtonDown(Buttons button)
        {
            return (held & button) == button;
        }

        public bool IsButtonUp(Buttons button)
        {
            return !IsButtonDown(button);
        }
    }

    public static class GamePad
    {
        static GamePadState[] states = new GamePadState[4];

        /// <summary>
        /// Returns the state that the last ReadStep stored, whereas XNA reads the controller;
        /// before any step, every control reads as released and the stick reads (0,0).
        /// </summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return states[(int)playerIndex];
        }

        /// <summary>
        /// There is no motor to run.
        /// </summary>
        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
        }

        /// <summary>
        /// Reads one step such as "3 1:A 2:Left=0.5,-1": an optional count of updates (1 if
        /// none), then the controls held on pads 1 to 4; every other control is released.
        /// Returns the count.
        /// </summary>
        internal static int ReadStep(string line)
        {
            int count = 1;
            Buttons[] held = new Buttons[4];
            Vector2[] left = new Vector2[4];
            foreach (string token in line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = token.Split(':');
                if (parts.Length == 1)
                {
                    count = int.Parse(token);
                    continue;
                }
                int pad = int.Parse(parts[0]) - 1;
                if (parts[1].StartsWith("Left="))
                {
                    string[] xy = parts[1].Substring(5).Split(',');
                    left[pad] = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                }
                else held[pad] |= (Buttons)Enum.Parse(typeof(Buttons), parts[1]);
            }
            for (int i = 0; i < 4; i++)
            {
                states[i] = new GamePadState(held[i], left[i]);
            }
            return count;
        }
    }
}

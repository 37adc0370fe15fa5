/*
 * Reads gamepad state and offers keyboard-style queries. Each Keys value maps to one gamepad
 * button, and the left stick also acts as a D-pad. keystate and oldKeystate are public fields set
 * from outside, and the Get* queries compare them. Update advances a separate four-state machine
 * for each stick direction. It must run once per frame so that Pressed and Released last one
 * frame. Mouse queries compare mouseState with o_mouseState the same way.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace LudumDare28
{
    public static class Input
    {
        public enum InputState
        {
            None,
            Pressed,
            Released,
            Down
        }

        public static GamePadState keystate;
        public static GamePadState oldKeystate;
        public static MouseState o_mouseState;
        public static MouseState mouseState;
        public static bool mouseOverUI;

        private static bool _init = false;

        /// <summary>
        /// Holds a state for each left-stick direction treated as a D-pad press; only the four
        /// D-pad buttons are keys here.
        /// </summary>
        private static Dictionary<Buttons, InputState> _leftStickStates =
            new Dictionary<Buttons, InputState>();

        public static Vector2 MousePos()
        {
            return new Vector2(mouseState.X, mouseState.Y);
        }

        public static Vector2 OldMousePos()
        {
            return new Vector2(o_mouseState.X, o_mouseState.Y);
        }

        public static Rectangle MouseRect
        {
            get { return new Rectangle(mouseState.X, mouseState.Y, 1, 1); }
        }

        public static Vector2 leftStick
        {
            get { return new Vector2(oldKeystate.ThumbSticks.Left.X, oldKeystate.ThumbSticks.Left.Y); }
        }

        public static Vector2 rightStick
        {
            get { return new Vector2(oldKeystate.ThumbSticks.Right.X, oldKeystate.ThumbSticks.Right.Y); }
        }

        public static void Update()
        {
            // The entries are added on the first call, before StickPress reads them, so every
            // lookup finds its key.
            if (!_init)
            {
                _leftStickStates[Buttons.DPadLeft] = InputState.None;
                _leftStickStates[Buttons.DPadRight] = InputState.None;
                _leftStickStates[Buttons.DPadUp] = InputState.None;
                _leftStickStates[Buttons.DPadDown] = InputState.None;
            }
            // A direction counts as held past 0.6 on its axis, ignoring small stick drift; up is
            // positive Y.
            StickPress(Buttons.DPadLeft, leftStick.X < -0.6f);
            StickPress(Buttons.DPadRight, leftStick.X > 0.6f);
            StickPress(Buttons.DPadUp, leftStick.Y > 0.6f);
            StickPress(Buttons.DPadDown, leftStick.Y < -0.6f);
            _init = true;
        }

        static void StickPress(Buttons b, bool press)
        {
            // While held, None becomes Pressed for one update, then Down. When let go, Pressed or
            // Down becomes Released for one update, then None. Example over held, held, free,
            // free: Pressed, Down, Released, None.
            if (press)
            {
                if (_leftStickStates[b] == InputState.None)
                    _leftStickStates[b] = InputState.Pressed;
                else
                    _leftStickStates[b] = InputState.Down;
            }
            else
            {
                if (_leftStickStates[b] == InputState.Down || _leftStickStates[b] == InputState.Pressed)
                    _leftStickStates[b] = InputState.Released;
                else
                    _leftStickStates[b] = InputState.None;
            }
        }

        static Buttons TranslateKey(Keys key)
        {
            if (key == Keys.Left)
                return Buttons.DPadLeft;
            if (key == Keys.Right)
                return Buttons.DPadRight;
            if (key == Keys.Up)
                return Buttons.DPadUp;
            if (key == Keys.Down)
                return Buttons.DPadDown;
            if (key == Keys.C)
                return Buttons.A;
            if (key == Keys.P)
                return Buttons.Start;
            // Any key without a mapping above becomes Buttons.Y, so unrelated keys share that
            // button.
            return Buttons.Y;
        }

        /// <summary>
        /// True while the stick direction is Pressed or Down, or the button is down in oldKeystate.
        /// Only D-pad buttons have stick entries; other buttons use the gamepad state alone.
        /// </summary>
        public static bool GetKeyHold(Keys key)
        {
            Buttons btn = TranslateKey(key);
            if (_leftStickStates.ContainsKey(btn))
            {
                if (_leftStickStates[btn] == InputState.Down || _leftStickStates[btn] == InputState.Pressed)
                    return true;
            }
            if (oldKeystate.IsButtonDown(btn))
                return true;
            return false;
        }

        /// <summary>
        /// True only on the update a stick direction enters Pressed, or when the button is down in
        /// keystate but up in oldKeystate.
        /// </summary>
        public static bool GetKeyPress(Keys key)
        {
            Buttons btn = TranslateKey(key);
            if (_leftStickStates.ContainsKey(btn))
            {
                if (_leftStickStates[btn] == InputState.Pressed)
                    return true;
            }
            if (keystate.IsButtonDown(btn) && oldKeystate.IsButtonUp(btn))
                return true;
            return false;
        }

        /// <summary>
        /// Mirror of GetKeyPress: the stick's Released state, or down in oldKeystate and up in
        /// keystate.
        /// </summary>
        public static bool GetKeyRelease(Keys key)
        {
            Buttons btn = TranslateKey(key);
            if (_leftStickStates.ContainsKey(btn))
            {
                if (_leftStickStates[btn] == InputState.Released)
                    return true;
            }
            if (oldKeystate.IsButtonDown(btn) && keystate.IsButtonUp(btn))
                return true;
            return false;
        }

        /// <summary>
        /// Button 0 is left, 1 right and 2 middle; any other index returns false.
        /// </summary>
        public static bool GetMouseHold(int button)
        {
            if (button == 0)
                return mouseState.LeftButton == ButtonState.Pressed;
            if (button == 1)
                return mouseState.RightButton == ButtonState.Pressed;
            return button == 2 && mouseState.MiddleButton == ButtonState.Pressed;
        }

        /// <summary>
        /// True on the update after the button is let go: pressed in o_mouseState, released now.
        /// </summary>
        public static bool GetMouseClick(int button)
        {
            if (button == 0)
                return o_mouseState.LeftButton == ButtonState.Pressed && mouseState.LeftButton == ButtonState.Released;
            if (button == 1)
                return o_mouseState.RightButton == ButtonState.Pressed && mouseState.RightButton == ButtonState.Released;
            return button == 2 && (o_mouseState.MiddleButton == ButtonState.Pressed && mouseState.MiddleButton == ButtonState.Released);
        }

        /// <summary>
        /// True on the update the button goes from released to pressed.
        /// </summary>
        public static bool GetMouseRelease(int button)
        {
            if (button == 0)
                return mouseState.LeftButton == ButtonState.Pressed && o_mouseState.LeftButton == ButtonState.Released;
            if (button == 1)
                return mouseState.RightButton == ButtonState.Pressed && o_mouseState.RightButton == ButtonState.Released;
            return button == 2 && (mouseState.MiddleButton == ButtonState.Pressed && o_mouseState.MiddleButton == ButtonState.Released);
        }

        /// <summary>
        /// Compares the wheel's running total across the two states: a lower value now reports up,
        /// a higher one down, no change neither.
        /// </summary>
        public static bool GetScrollWheelUp()
        {
            if (mouseState.ScrollWheelValue - o_mouseState.ScrollWheelValue < 0)
                return true;
            return false;
        }

        public static bool GetScrollWheelDown()
        {
            if (mouseState.ScrollWheelValue - o_mouseState.ScrollWheelValue > 0)
                return true;
            return false;
        }
    }
}

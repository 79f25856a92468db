// Stand-in for XNA 3.1: Microsoft.Xna.Framework.Input pad state structures.
namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released,
        Pressed
    }

    public struct GamePadButtons
    {
        internal const int APressed = 1, BPressed = 2, XPressed = 4, YPressed = 8, StartPressed = 16,
            BackPressed = 32, LeftShoulderPressed = 64, RightShoulderPressed = 128;

        int pressed;

        internal GamePadButtons(int pressed)
        {
            this.pressed = pressed;
        }

        ButtonState Get(int button)
        {
            return (pressed & button) != 0 ? ButtonState.Pressed : ButtonState.Released;
        }

        public ButtonState A { get { return Get(APressed); } }
        public ButtonState B { get { return Get(BPressed); } }
        public ButtonState X { get { return Get(XPressed); } }
        public ButtonState Y { get { return Get(YPressed); } }
        public ButtonState Start { get { return Get(StartPressed); } }
        public ButtonState Back { get { return Get(BackPressed); } }
        public ButtonState LeftShoulder { get { return Get(LeftShoulderPressed); } }
        public ButtonState RightShoulder { get { return Get(RightShoulderPressed); } }
    }

    public struct GamePadDPad
    {
        ButtonState up, down, left, right;

        public GamePadDPad(ButtonState upValue, ButtonState downValue, ButtonState leftValue, ButtonState rightValue)
        {
            up = upValue;
            down = downValue;
            left = leftValue;
            right = rightValue;
        }

        public ButtonState Up { get { return up; } }
        public ButtonState Down { get { return down; } }
        public ButtonState Left { get { return left; } }
        public ButtonState Right { get { return right; } }
    }

    public struct GamePadThumbSticks
    {
        Vector2 left, right;

        public GamePadThumbSticks(Vector2 leftThumbstick, Vector2 rightThumbstick)
        {
            left = leftThumbstick;
            right = rightThumbstick;
        }

        /// <summary>
        /// Only the left stick can be read; XNA also exposes Right, which here is stored but has no
        /// property.
        /// </summary>
        public Vector2 Left { get { return left; } }
    }

    public struct GamePadTriggers
    {
        float left, right;

        public GamePadTriggers(float leftTrigger, float rightTrigger)
        {
            left = leftTrigger;
            right = rightTrigger;
        }

        public float Left { get { return left; } }
        public float Right { get { return right; } }
    }

    public struct GamePadState
    {
        GamePadThumbSticks thumbSticks;
        GamePadTriggers triggers;
        GamePadButtons buttons;
        GamePadDPad dPad;
        bool isConnected;

        internal GamePadState(GamePadThumbSticks thumbSticks, GamePadTriggers triggers, GamePadButtons buttons, GamePadDPad dPad)
        {
            this.thumbSticks = thumbSticks;
            this.triggers = triggers;
            this.buttons = buttons;
            this.dPad = dPad;
            isConnected = true;
        }

        public GamePadButtons Buttons { get { return buttons; } }
        public GamePadDPad DPad { get { return dPad; } }
        public GamePadThumbSticks ThumbSticks { get { return thumbSticks; } }
        public GamePadTriggers Triggers { get { return triggers; } }
        public bool IsConnected { get { return isConnected; } }
    }
}

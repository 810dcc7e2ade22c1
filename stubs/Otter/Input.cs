// Stand-in for the Otter engine: Input, Key, MouseButton, Button, Axis, Controller and ControllerXbox360, written from BubbleGame's calls.
// The keyboard is fed by Game.Start's script; no mouse button is ever pressed and no pad is ever connected.
using System.Collections.Generic;
using System.Linq;

namespace Otter
{
    // SFML's key numbering.
    public enum Key
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Num0, Num1, Num2, Num3, Num4, Num5, Num6, Num7, Num8, Num9,
        Escape, LControl, LShift, LAlt, LSystem, RControl, RShift, RAlt, RSystem, Menu,
        LBracket, RBracket, SemiColon, Comma, Period, Quote, Slash, BackSlash, Tilde, Equal, Dash,
        Space, Return, Back, Tab, PageUp, PageDown, End, Home, Insert, Delete,
        Add, Subtract, Multiply, Divide, Left, Right, Up, Down,
        Numpad0, Numpad1, Numpad2, Numpad3, Numpad4, Numpad5, Numpad6, Numpad7, Numpad8, Numpad9,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F14 = 98, F15, Pause, KeyCount
    }

    public enum MouseButton
    {
        Left, Right, Middle, XButton1, XButton2, ButtonCount
    }

    public class Input
    {
        // (Key)1000 stands for any key, (MouseButton)1000 for any mouse button.
        const int Any = 1000;
        internal static Input Instance;

        HashSet<Key> scripted = new HashSet<Key>();
        HashSet<Key> down = new HashSet<Key>();
        HashSet<Key> previous = new HashSet<Key>();

        public Input()
        {
            Instance = this;
        }

        /// <summary>
        /// Fixed at 0 in this stub, whereas Otter counts the joysticks actually connected.
        /// </summary>
        public static int JoysticksConnected
        {
            get { return 0; }
        }

        // The key that went down last.
        public Key LastKey { get; private set; }

        public MouseButton LastMouseButton { get; private set; }

        // Last button per joystick (none are connected).
        public List<int> LastButton { get; } = new List<int>();

        public bool KeyPressed(Key k)
        {
            return (int)k == Any ? down.Any(key => !previous.Contains(key)) : down.Contains(k) && !previous.Contains(k);
        }

        /// <summary>
        /// Always false in this stub, whereas Otter reports whether the mouse button went down this
        /// frame.
        /// </summary>
        public bool MouseButtonPressed(MouseButton b)
        {
            return false;
        }

        internal bool KeyDown(Key k)
        {
            return down.Contains(k);
        }

        internal void SetKey(Key k, bool isDown)
        {
            if (isDown) scripted.Add(k);
            else scripted.Remove(k);
        }

        // Start of a frame: the keys the script holds down become this frame's keys.
        internal void Update()
        {
            previous = down;
            down = new HashSet<Key>(scripted);
            foreach (Key k in down) if (!previous.Contains(k)) LastKey = k;
        }
    }

    // Down when one of its keys or source buttons is down, or as forced; updated once a frame
    // by its Controller (sessions' controllers) or as a component of its entity.
    public class Button : Component
    {
        public bool Enabled = true;
        List<Key> keys = new List<Key>();
        List<MouseButton> mouseButtons = new List<MouseButton>();
        List<Button> buttons = new List<Button>();
        bool forced;
        bool forcedState;
        bool current;
        bool last;

        public bool Down
        {
            get { return Enabled && current; }
        }

        public bool Up
        {
            get { return !Down; }
        }

        public bool Pressed
        {
            get { return Enabled && current && !last; }
        }

        public bool Released
        {
            get { return Enabled && !current && last; }
        }

        public Button AddKey(params Key[] keys)
        {
            this.keys.AddRange(keys);
            return this;
        }

        public Button AddMouseButton(params MouseButton[] mouseButtons)
        {
            this.mouseButtons.AddRange(mouseButtons);
            return this;
        }

        public Button AddButton(Button source)
        {
            buttons.Add(source);
            return this;
        }

        public void Clear()
        {
            keys.Clear();
            mouseButtons.Clear();
            buttons.Clear();
        }

        public void ForceState(bool state)
        {
            forced = true;
            forcedState = state;
        }

        public void ReleaseState()
        {
            forced = false;
        }

        public override void UpdateFirst()
        {
            last = current;
            // Mouse buttons added through AddMouseButton are never read here, unlike Otter, where
            // a button also goes down with its mouse buttons.
            current = forced ? forcedState : keys.Any(k => Input.Instance.KeyDown(k)) || buttons.Any(b => b.Down);
        }
    }

    // X and Y from -1 to 1 (WASD keys), unless forced; Locked stops reading the keys.
    public class Axis : Component
    {
        public bool Locked;
        Key[] keys;
        float x;
        float y;
        float? forcedX;
        float? forcedY;

        public float X
        {
            get { return forcedX ?? x; }
        }

        public float Y
        {
            get { return forcedY ?? y; }
        }

        public static Axis CreateWASD()
        {
            return new Axis { keys = new[] { Key.W, Key.D, Key.S, Key.A } };
        }

        public void ForceState(float x, float y)
        {
            forcedX = x;
            forcedY = y;
        }

        public void ForceState(Vector2 xy)
        {
            ForceState(xy.X, xy.Y);
        }

        public void ForceStateX(float x)
        {
            forcedX = x;
        }

        public void ForceStateY(float y)
        {
            forcedY = y;
        }

        public void ReleaseState()
        {
            forcedX = null;
            forcedY = null;
        }

        public override void UpdateFirst()
        {
            if (Locked || keys == null) return;
            Input input = Input.Instance;
            x = (input.KeyDown(keys[1]) ? 1 : 0) - (input.KeyDown(keys[3]) ? 1 : 0);
            y = (input.KeyDown(keys[2]) ? 1 : 0) - (input.KeyDown(keys[0]) ? 1 : 0);
        }
    }

    // Named buttons; Game updates the controllers of its sessions at the start of every frame.
    public class Controller
    {
        Dictionary<string, Otter.Button> buttons = new Dictionary<string, Otter.Button>();

        public Otter.Button AddButton(string name)
        {
            Otter.Button button = new Otter.Button();
            buttons[name] = button;
            return button;
        }

        public Otter.Button Button(string name)
        {
            return buttons[name];
        }

        internal void Update()
        {
            foreach (Otter.Button button in buttons.Values) button.UpdateFirst();
        }
    }

    // No pad is ever connected: its buttons are never down.
    public class ControllerXbox360
    {
        /// <summary>
        /// The joystick ids are ignored here, unlike Otter, which binds these buttons to the given
        /// joysticks.
        /// </summary>
        public ControllerXbox360(params int[] joystickId)
        {
        }

        public Button A { get; } = new Button();
        public Button B { get; } = new Button();
        public Button X { get; } = new Button();
        public Button Y { get; } = new Button();
        public Button LB { get; } = new Button();
        public Button RB { get; } = new Button();
        public Button LT { get; } = new Button();
        public Button RT { get; } = new Button();
        public Button Back { get; } = new Button();
        public Button Start { get; } = new Button();
        public Button LeftStickClick { get; } = new Button();
        public Button RightStickClick { get; } = new Button();
        public Button Button10 { get; } = new Button();
        public Button Button11 { get; } = new Button();
        public Button Button12 { get; } = new Button();
        public Button Button13 { get; } = new Button();
        public Button Button14 { get; } = new Button();
        public Button Button15 { get; } = new Button();
        public Button LSUp { get; } = new Button();
        public Button LSDown { get; } = new Button();
        public Button LSLeft { get; } = new Button();
        public Button LSRight { get; } = new Button();
        public Button RSUp { get; } = new Button();
        public Button RSDown { get; } = new Button();
        public Button RSLeft { get; } = new Button();
        public Button RSRight { get; } = new Button();
        public Button PovUp { get; } = new Button();
        public Button PovDown { get; } = new Button();
        public Button PovLeft { get; } = new Button();
        public Button PovRight { get; } = new Button();
        public Button Vlt { get; } = new Button();
        public Button Vrt { get; } = new Button();
    }
}

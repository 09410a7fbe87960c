// Plain stand-in for Unity's Input System: actions bound to control paths of stand-in devices.
// A binding "a,b" is a 1D axis (negative, positive), "up,down,left,right" a 2D vector.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Started,
        Performed,
        Canceled
    }

    public class InputDevice
    {
        internal static readonly List<InputDevice> all = new List<InputDevice>();
        public readonly string layout;
        readonly Dictionary<string, Vector2> controls = new Dictionary<string, Vector2>();

        public InputDevice(string layout)
        {
            this.layout = layout;
            all.Add(this);
        }

        public static InputDevice For(string path) => all.Find(d => path.StartsWith("<" + d.layout + ">"));

        // Sets a control (a button or an axis in x, a stick in x and y), as the device would report it.
        public void Set(string path, Vector2 value)
        {
            controls[path] = value;
            foreach (InputAction action in InputAction.enabled.ToArray())
                action.Refresh();
        }

        internal float Read(string path) => controls.GetValueOrDefault(path).x;

        /// <summary>
        /// With two keys held diagonally this gives a vector of length about 1.41, whereas Unity's
        /// 2D vector composite normalizes digital input to length 1 by default.
        /// </summary>
        internal Vector2 Read(string[] b) => b.Length switch
        {
            1 => controls.GetValueOrDefault(b[0]),
            2 => new Vector2(Read(b[1]) - Read(b[0]), 0),
            _ => new Vector2(Read(b[3]) - Read(b[2]), Read(b[0]) - Read(b[1]))
        };
    }

    public class InputActionAsset
    {
        // The devices that this asset's actions hear, as PlayerInput pairs them; null hears all.
        public InputDevice[] devices;
        internal readonly List<InputActionMap> maps = new List<InputActionMap>();

        public void Enable() => maps.ForEach(m => m.Enable());
    }

    public class InputActionMap
    {
        internal readonly InputActionAsset asset;
        readonly List<InputAction> actions = new List<InputAction>();

        public InputActionMap(InputActionAsset asset)
        {
            this.asset = asset;
            asset.maps.Add(this);
        }

        protected InputAction AddAction(params string[] bindings)
        {
            InputAction action = new InputAction(this, bindings);
            actions.Add(action);
            return action;
        }

        public void Enable() => actions.ForEach(a => a.Enable());
        public void Disable() => actions.ForEach(a => a.Disable());
    }

    public class InputAction
    {
        internal static readonly List<InputAction> enabled = new List<InputAction>();
        readonly InputActionMap map;
        readonly string[][] bindings;
        Vector2 value;

        public event Action<CallbackContext> started, performed, canceled;

        internal InputAction(InputActionMap map, string[] bindings)
        {
            this.map = map;
            this.bindings = bindings.Select(b => b.Split(',')).ToArray();
        }

        public void Enable()
        {
            if (!enabled.Contains(this))
                enabled.Add(this);
        }

        public void Disable()
        {
            enabled.Remove(this);
            // Disabling clears the value without raising canceled here, whereas Unity cancels an
            // action in progress and raises canceled.
            value = Vector2.zero;
        }

        /// <summary>
        /// Only float and Vector2 can be read here; Unity reads any value type the bound control
        /// produces.
        /// </summary>
        public T ReadValue<T>() => typeof(T) == typeof(float) ? (T)(object)value.x : (T)(object)value;

        // Press: started, then performed; a change while held: performed; back to rest: canceled.
        internal void Refresh()
        {
            Vector2 old = value;
            value = Vector2.zero;
            foreach (InputDevice device in map.asset.devices ?? InputDevice.all.ToArray())
                foreach (Vector2 v in bindings.Select(device.Read))
                    if (v.sqrMagnitude > value.sqrMagnitude)
                        value = v;
            if (value.Equals(old))
                return;
            if (old.sqrMagnitude == 0)
                started?.Invoke(new CallbackContext(this, InputActionPhase.Started));
            if (value.sqrMagnitude == 0)
                canceled?.Invoke(new CallbackContext(this, InputActionPhase.Canceled));
            else
                performed?.Invoke(new CallbackContext(this, InputActionPhase.Performed));
        }

        public struct CallbackContext
        {
            readonly InputAction action;
            public readonly InputActionPhase phase;

            internal CallbackContext(InputAction action, InputActionPhase phase)
            {
                this.action = action;
                this.phase = phase;
            }

            public bool performed => phase == InputActionPhase.Performed;
            public T ReadValue<T>() => action.ReadValue<T>();
        }
    }
}

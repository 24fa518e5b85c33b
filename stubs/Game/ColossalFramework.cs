// Stand-in for the game's ColossalFramework library: only the members that the mod and the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ICities;

namespace ColossalFramework
{
    public class Singleton<T> where T : Singleton<T>, new()
    {
        static T s_instance;

        public static T instance => s_instance ?? (s_instance = new T());
    }
}

namespace ColossalFramework.IO
{
    public static class DataLocation
    {
        /// <summary>The user's local data folder (XDG_DATA_HOME where it is set), created when missing.</summary>
        public static string localApplicationData =>
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify)).FullName;
    }
}

namespace ColossalFramework.Plugins
{
    public class PluginManager : Singleton<PluginManager>
    {
        public class PluginInfo
        {
            public string modPath;
        }

        readonly List<PluginInfo> plugins = new List<PluginInfo>();

        public void AddPlugin(string modPath) => plugins.Add(new PluginInfo { modPath = modPath });

        public IEnumerable<PluginInfo> GetPluginsInfo() => plugins;
    }
}

namespace ColossalFramework.UI
{
    /// <summary>Records each control of a settings panel, and changes one through its callback as a player would.</summary>
    public class UIHelper : UIHelperBase
    {
        public class Control
        {
            public string group, label;
            public object value;
            internal Action<string> change;

            public override string ToString() => $"{group}/{label} = {value}";
        }

        public readonly List<Control> controls;
        readonly string group;

        public UIHelper() : this(new List<Control>(), null)
        {
        }

        UIHelper(List<Control> controls, string group)
        {
            this.controls = controls;
            this.group = group;
        }

        /// <summary>
        /// The game's AddGroup adds a titled panel to the UI. This stub only returns a helper that
        /// shares the same control list and tags its controls with the title.
        /// </summary>
        public UIHelperBase AddGroup(string text) => new UIHelper(controls, text);

        /// <summary>
        /// The game's checkbox calls back when it is clicked. This one calls back only through Set,
        /// after parsing the text as a bool.
        /// </summary>
        public object AddCheckbox(string text, bool defaultValue, OnCheckChanged eventCallback) =>
            Add(text, defaultValue, (control, value) => eventCallback((bool)(control.value = bool.Parse(value))));

        public object AddSlider(string text, float min, float max, float step, float defaultValue, OnValueChanged eventCallback) =>
            Add(text, defaultValue, (control, value) =>
            {
                var number = float.Parse(value, CultureInfo.InvariantCulture);
                number = Math.Max(min, Math.Min(max, min + (float)Math.Round((number - min) / step) * step));
                eventCallback((float)(control.value = number));
            });

        Control Add(string text, object value, Action<Control, string> change)
        {
            var control = new Control { group = group, label = text, value = value };
            control.change = v => change(control, v);
            controls.Add(control);
            return control;
        }

        /// <summary>Sets the control named "Group/Label" to a value, as typed by the player.</summary>
        public Control Set(string path, string value)
        {
            var control = controls.FirstOrDefault(c => $"{c.group}/{c.label}" == path)
                ?? throw new ArgumentException("No control " + path);
            control.change(value);
            return control;
        }
    }
}

// Stand-in for the game's options menu: option interfaces, their settings, the registry of them
// by mod id, and the Menu.Remix.MixedUI elements. Nothing is drawn; an element only knows if it shows.
using System.Collections.Generic;
using Menu.Remix.MixedUI;

public class OptionInterface
{
    public readonly ConfigHolder config = new();
    public OpTab[] Tabs;

    public virtual void Initialize() { }

    public virtual void Update() { }
}

public class ConfigHolder
{
    public Configurable<T> Bind<T>(string key, T defaultValue) => new() { Value = defaultValue };
}

public class Configurable<T>
{
    public T Value;
}

public static class MachineConnector
{
    static readonly Dictionary<string, OptionInterface> registered = [];

    public static void SetRegisteredOI(string id, OptionInterface oi) => registered[id] = oi;

    public static OptionInterface GetRegisteredOI(string id) => registered[id];
}

namespace Menu.Remix.MixedUI
{
    public class OpTab(OptionInterface owner, string name)
    {
        public readonly string name = name;
        public readonly List<UIelement> items = [];

        public void AddItems(params UIelement[] elements) => items.AddRange(elements);
    }

    public class UIelement
    {
        public bool Hidden { get; private set; }

        public void Show() => Hidden = false;

        public void Hide() => Hidden = true;
    }

    public class OpLabel(float x, float y, string text, bool bigText = false) : UIelement
    {
        public readonly string text = text;
        public UnityEngine.Color color;
    }

    public class OpCheckBox(Configurable<bool> config, float x, float y) : UIelement, ValueTypes.IValueBool
    {
        public string description;

        public bool GetValueBool() => config.Value;
    }
}

namespace Menu.Remix.MixedUI.ValueTypes
{
    public interface IValueBool
    {
        bool GetValueBool();
    }
}

namespace MoreSlugcats
{
    // src/ names this namespace in a using and takes nothing from it.
    static class Unused { }
}

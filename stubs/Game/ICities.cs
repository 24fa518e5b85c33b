// Stand-in for the game's ICities modding API: only the members that the mod and the host call.
namespace ICities
{
    public interface IUserMod
    {
        string Name { get; }
        string Description { get; }
    }

    public enum LoadMode
    {
        LoadGame
    }

    public abstract class LoadingExtensionBase
    {
        public virtual void OnLevelLoaded(LoadMode mode)
        {
        }
    }

    public delegate void OnCheckChanged(bool isChecked);

    public delegate void OnValueChanged(float value);

    public interface UIHelperBase
    {
        UIHelperBase AddGroup(string text);
        object AddCheckbox(string text, bool defaultValue, OnCheckChanged eventCallback);
        object AddSlider(string text, float min, float max, float step, float defaultValue, OnValueChanged eventCallback);
    }
}

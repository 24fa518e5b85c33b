/*
 * Builds the settings panel and holds the options and the NExt flag that the loading code reads.
 * Each RoadType below Count gets a group with red, green and blue sliders, plus checkboxes that
 * act on that type's slot in the option arrays. A Global group follows and uses slot 0. Controls
 * fetch their target through delegates when they change, so they write into whatever Mod.Options
 * holds at that moment, and each change saves at once.
 */
namespace RoadColorChanger
{
    using System;
    using ICities;

    /// <summary>
    /// The class the game loads. Its settings panel writes Options and saves them; they take effect at the
    /// next city load.
    /// </summary>
    public class Mod : IUserMod
    {
        /// <summary>
        /// When Load rejects the file it gives null, and the defaults are used.
        /// </summary>
        public static Options Options = Options.Load() ?? new Options();

        public static bool isNExt2Enabled;

        public string Name => "Road Color Changer";

        public string Description => "Recolours roads by class, swaps in clean or unmarked road textures and removes road arrows and random street props.";

        public void OnSettingsUI(UIHelperBase helper)
        {
            for (var roadType = RoadType.Tiny; roadType < RoadType.Count; roadType++)
            {
                var i = (int)roadType;
                var name = roadType.ToString();
                var group = helper.AddGroup(name);
                // This reads, by reflection, the Options field named after the enum value, so
                // every RoadType below Count needs a SerializableColor32 field with the same name.
                AddColorSliders(group, () => (SerializableColor32)typeof(Options).GetField(name).GetValue(Options));
                if (roadType != RoadType.Highway)
                {
                    AddCheckbox(group, "Clean roads", () => Options.CleanRoads, i);
                    AddCheckbox(group, "Remove zebra crossings", () => Options.RemoveZebraCrossings, i);
                }
                AddCheckbox(group, "Remove markings", () => Options.RemoveMarkings, i);
            }

            var global = helper.AddGroup("Global");
            global.AddCheckbox("Monochrome", Options.Monochrome, value => { Options.Monochrome = value; Options.Save(); });
            AddColorSliders(global, () => Options.Global);
            AddCheckbox(global, "Remove arrows", () => Options.RemoveArrows, 0);
            AddCheckbox(global, "Remove random props", () => Options.RemoveRandomProps, 0);
        }

        static void AddCheckbox(UIHelperBase group, string text, Func<bool[]> flags, int i) =>
            group.AddCheckbox(text, flags()[i], value => { flags()[i] = value; Options.Save(); });

        static void AddColorSliders(UIHelperBase group, Func<SerializableColor32> color)
        {
            for (var colorType = ColorType.R; colorType <= ColorType.B; colorType++)
            {
                // The channel is copied on each pass so that each slider's closure keeps its own
                // value. The loop variable is a single variable shared by all the closures.
                var channel = colorType;
                group.AddSlider(channel.ToString(), 0, 255, 1, Channel(color(), channel), value => { Channel(color(), channel) = (byte)value; Options.Save(); });
            }
        }

        /// <summary>
        /// Returning a ref to a field of a by-value parameter compiles only because
        /// SerializableColor32 is a reference type, so writes land in the object that Options
        /// holds.
        /// </summary>
        static ref byte Channel(SerializableColor32 color, ColorType channel)
        {
            if (channel == ColorType.R)
                return ref color.r;
            if (channel == ColorType.G)
                return ref color.g;
            return ref color.b;
        }
    }
}

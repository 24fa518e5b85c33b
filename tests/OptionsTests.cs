/*
 * Checks that options survive a save and load through the XML file in the local data folder, that
 * a malformed file loads as null, and that each settings-panel change is saved immediately.
 */
using ColossalFramework.IO;
using ColossalFramework.UI;

namespace RoadColorChanger.Tests;

public class OptionsTests
{
    [Fact]
    public void SaveWritesTheModsOptionsAndLoadReadsThemBack()
    {
        Mod.Options = new Options { Monochrome = true, Medium = new SerializableColor32(10, 20, 30, 255) };
        Mod.Options.RemoveMarkings[3] = true;

        // Save is called on a blank Options, yet the file holds Mod.Options' values, which shows
        // that Save writes Mod.Options.
        new Options().Save();
        var loaded = Options.Load();

        Assert.Equal(Path.Combine(DataLocation.localApplicationData, "RoadColorChanger.xml"), Options.ConfigurationPath);
        Assert.True(loaded.Monochrome);
        Assert.Equal(new[] { false, false, false, true, false, false }, loaded.RemoveMarkings);
        Assert.Equal((10, 20, 30, 255), (loaded.Medium.r, loaded.Medium.g, loaded.Medium.b, loaded.Medium.a));
    }

    [Fact]
    public void LoadGivesNullForAMalformedFile()
    {
        File.WriteAllText(Options.ConfigurationPath, "<RoadColorChangerOptions><Monochrome>");

        Assert.Null(Options.Load());
    }

    [Fact]
    public void SettingsPanelSavesEachChange()
    {
        Mod.Options = new Options();
        var panel = new UIHelper();
        new Mod().OnSettingsUI(panel);

        panel.Set("Medium/G", "200");
        panel.Set("Global/Remove arrows", "true");
        var loaded = Options.Load();

        Assert.Equal(200, loaded.Medium.g);
        // Red keeps its default of 128, because a slider edits one channel of the existing colour.
        Assert.Equal(128, loaded.Medium.r);
        Assert.True(loaded.RemoveArrows[0]);
        Assert.DoesNotContain(panel.controls, c => c.group == "Highway" && c.label == "Clean roads");
    }
}

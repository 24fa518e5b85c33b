// Stand-in for the game as a host program. It loads the mod from its folder as the game does, shows the mod's
// settings panel, applies each --set to it, loads a city and prints what the mod did to it.
// Usage: Host [--mod DIR] [--set "Group/Label=value"]... ["Prefab name|Class name|material,material"]...
using System.Reflection;
using ColossalFramework.Plugins;
using ColossalFramework.UI;
using ICities;
using UnityEngine;

var modPath = AppContext.BaseDirectory;
var settings = new List<string>();
var descriptions = new List<string>();
for (var i = 0; i < args.Length; i++)
{
    if (args[i] == "--mod")
        modPath = Path.GetFullPath(args[++i]);
    else if (args[i] == "--set")
        settings.Add(args[++i]);
    else
        descriptions.Add(args[i]);
}
if (descriptions.Count == 0)
{
    descriptions.AddRange(new[]
    {
        "Gravel Road|Gravel Road",
        "Basic Road|Small Road",
        "Basic Road Decoration Trees|Small Road|road decoration,road decoration busside,road decoration busboth",
        "Medium Road Monorail|Medium Road|medium road,monorail track",
        "Avenue Large With Grass|Large Road",
        "Highway|Highway",
    });
}

PluginManager.instance.AddPlugin(modPath);
// The game loads every assembly in a mod folder. This host loads only RoadColorChanger.dll.
var assembly = Assembly.LoadFrom(Path.Combine(modPath, "RoadColorChanger.dll"));
var mod = (IUserMod)Activator.CreateInstance(assembly.GetTypes().First(t => typeof(IUserMod).IsAssignableFrom(t)))!;
// Only the first LoadingExtensionBase subclass is created, whereas the game creates one of each
// such type.
var extension = (LoadingExtensionBase)Activator.CreateInstance(assembly.GetTypes().First(t => t.IsSubclassOf(typeof(LoadingExtensionBase))))!;
Console.WriteLine($"{mod.Name}: {mod.Description}");

var onSettingsUI = mod.GetType().GetMethod("OnSettingsUI");
if (onSettingsUI != null)
{
    var panel = new UIHelper();
    onSettingsUI.Invoke(mod, new object[] { panel });
    Console.WriteLine("Settings:");
    foreach (var control in panel.controls)
        Console.WriteLine("  " + control);
    foreach (var setting in settings)
    {
        var parts = setting.Split('=', 2);
        Console.WriteLine($"Set {panel.Set(parts[0], parts[1])}");
    }
}

var city = new City(descriptions);
var atlas = NetManager.instance.m_lodAprAtlas;
city.Load(extension);

Console.WriteLine($"isNExt2Enabled: {assembly.GetType("RoadColorChanger.Mod")!.GetField("isNExt2Enabled")!.GetValue(null)}");
foreach (var prefab in city.prefabs)
{
    Console.WriteLine($"{prefab.name} ({prefab.m_class.name}): colour {(Color32)prefab.m_color}");
    foreach (var segment in prefab.m_segments)
        Console.WriteLine($"  segment {segment.m_material.name}: _APRMap {Describe(segment.m_material.GetTexture("_APRMap"))}, LOD distance {segment.m_lodRenderDistance}");
    foreach (var node in prefab.m_nodes)
        Console.WriteLine($"  node {node.m_material.name}: _APRMap {Describe(node.m_material.GetTexture("_APRMap"))}, LOD distance {node.m_lodRenderDistance}");
    var props = prefab.m_lanes.SelectMany(lane => lane.m_laneProps.m_props).Where(prop => prop.m_finalProp != null);
    Console.WriteLine($"  props: {string.Join(", ", props.Select(prop => prop.m_finalProp.name))}");
}
Console.WriteLine($"Refreshed nodes: {string.Join(", ", NetManager.instance.updatedNodes)}; segments: {string.Join(", ", NetManager.instance.updatedSegments)}");
Console.WriteLine($"LOD atlas: {Pixels(atlas)} -> {Pixels(NetManager.instance.m_lodAprAtlas)}");
Console.WriteLine($"Options file: {assembly.GetType("RoadColorChanger.Options")!.GetProperty("ConfigurationPath")!.GetValue(null)}");

static string Describe(Texture texture) =>
    texture is Texture2D t ? $"{t.width}x{t.height}, first pixel {(Color32)t.GetPixel(0, 0)}" : "none";

static string Pixels(Texture2D texture) =>
    string.Join(" ", Enumerable.Range(0, texture.width).Select(x => ((Color32)texture.GetPixel(x, 0)).ToString()));

using System.Runtime.CompilerServices;
using ColossalFramework.Plugins;
using StbImageWriteSharp;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RoadColorChanger.Tests;

/// <summary>
/// Before any test: the options file goes to a folder of its own, and the mod folder holds RoadColorChanger.dll
/// and, under each name of the shipped Resources, an image whose width tells which file it is.
/// </summary>
static class TestMod
{
    public static string[] Names = null!;

    [ModuleInitializer]
    internal static void Initialize()
    {
        var root = Directory.CreateTempSubdirectory("RoadColorChanger.Tests").FullName;
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
        var resources = Directory.CreateDirectory(Path.Combine(root, "mod", "Resources")).FullName;
        File.Copy(Path.Combine(AppContext.BaseDirectory, "RoadColorChanger.dll"), Path.Combine(root, "mod", "RoadColorChanger.dll"));
        Names = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), "*.png").Select(Path.GetFileName).Order().ToArray()!;
        for (var i = 0; i < Names.Length; i++)
        {
            using var stream = File.Create(Path.Combine(resources, Names[i]));
            new ImageWriter().WritePng(new byte[(i + 1) * 4], i + 1, 1, ColorComponents.RedGreenBlueAlpha, stream);
        }
        PluginManager.instance.AddPlugin(Path.Combine(root, "mod"));
    }

    /// <summary>Builds a city and loads it as the game does, with fresh options set up by <paramref name="setUp"/>.</summary>
    public static City Load(Action<Options> setUp, params string[] descriptions)
    {
        Mod.Options = new Options();
        setUp(Mod.Options);
        var city = new City(descriptions);
        city.Load(new LoadingExtension());
        return city;
    }

    /// <summary>The Resources file whose image a material's _APRMap holds, or null.</summary>
    public static string? FileOf(Material material) =>
        material.GetTexture("_APRMap") is Texture2D texture ? Names[texture.width - 1] : null;
}

/*
 * Checks what the mod does to a city loaded through TestMod.Load, which sets up fresh options and
 * builds the city from prefab descriptions. The tests read each prefab's colour, the image behind
 * each material's _APRMap, the lane props, the LOD distances, the LOD atlas pixels and the node
 * and segment ids that NetManager was told to refresh. FileOf turns an image's width back into a
 * Resources name.
 */
using UnityEngine;
using static RoadColorChanger.Tests.TestMod;

namespace RoadColorChanger.Tests;

public class CityLoadTests
{
    static Color32 Colour(City city, int prefab) => city.prefabs[prefab].m_color;

    [Fact]
    public void RecoloursRoadsByClassAndRefreshesThem()
    {
        var city = Load(o => o.Medium = new SerializableColor32(200, 10, 20, 255), "Gravel Road|Gravel Road", "Medium Road|Medium Road");

        // Without NExt prefabs the Gravel Road class is left alone, so its colour stays the
        // default 0, 0, 0, 0.
        Assert.Equal(new Color32(0, 0, 0, 0), Colour(city, 0));
        Assert.Equal(new Color32(200, 10, 20, 255), Colour(city, 1));
        // City puts prefab k at node and segment id k + 1. So only the Medium Road at index 1 is
        // refreshed, as id 2.
        Assert.Equal(new ushort[] { 2 }, NetManager.instance.updatedNodes);
        Assert.Equal(new ushort[] { 2 }, NetManager.instance.updatedSegments);
    }

    [Fact]
    public void TinyAndSmallHeavyAreRecolouredOnlyWithNExt2Prefabs()
    {
        // A class that starts with NExt turns isNExt2Enabled on, and then Gravel Road takes the
        // Tiny colour. The NExt road gets 128, 128, 128 from the untouched options.
        var city = Load(o => o.Tiny = new SerializableColor32(1, 2, 3, 255), "Gravel Road|Gravel Road", "Three Lane|NExtSmall3LRoad");

        Assert.True(Mod.isNExt2Enabled);
        Assert.Equal(new Color32(1, 2, 3, 255), Colour(city, 0));
        Assert.Equal(new Color32(128, 128, 128, 255), Colour(city, 1));
    }

    [Fact]
    public void MonochromeGivesEveryClassTheGlobalColour()
    {
        var city = Load(o => { o.Monochrome = true; o.Global = new SerializableColor32(9, 8, 7, 255); }, "Basic Road|Small Road", "Highway|Highway");

        Assert.Equal(new Color32(9, 8, 7, 255), Colour(city, 0));
        Assert.Equal(new Color32(9, 8, 7, 255), Colour(city, 1));
    }

    [Fact]
    public void ReplacesRoadTexturesButKeepsMonorailAndGivesFarLodDistance()
    {
        var city = Load(o => { }, "Medium Road|Medium Road|medium road,monorail track");
        var segments = city.prefabs[0].m_segments;

        // The road material gets the segment image on both m_material and m_segmentMaterial. The
        // monorail track material gets no _APRMap. The node material, which is named after the
        // prefab, gets the node image.
        Assert.Equal("medium-road-segment.png", FileOf(segments[0].m_material));
        Assert.Equal("medium-road-segment.png", FileOf(segments[0].m_segmentMaterial));
        Assert.Null(FileOf(segments[1].m_material));
        Assert.Equal("medium-road-node.png", FileOf(city.prefabs[0].m_nodes[0].m_nodeMaterial));
        Assert.Equal(100000f, segments[0].m_lodRenderDistance);
    }

    [Theory]
    [InlineData("Basic Road|Small Road", null, "basic-road-segment.png", "basic-road-node.png")]
    [InlineData("Basic Road|Small Road", "RemoveZebraCrossings", "basic-road-segment.png", "basic-road-clean.png")]
    [InlineData("Basic Road Decoration Trees|Small Road|deco busboth", "RemoveMarkings", "basic-road-decoration-busboth-clean-segment.png", "basic-road-decorations-clean-node.png")]
    [InlineData("Basic Road Decoration Trees|Small Road|deco busside", "CleanRoads", "basic-road-decoration-busside-segment-clean.png", "basic-road-decorations-node-clean.png")]
    [InlineData("Basic Road Decoration Trees|Small Road|deco", "RemoveMarkings", "basic-road-decorations-clean-segment.png", "basic-road-decorations-clean-node.png")]
    [InlineData("Medium Road|Medium Road", "RemoveMarkings", "medium-road-clean-segment.png", "medium-road-clean-node.png")]
    [InlineData("Medium Road|Medium Road", "CleanRoads", "medium-road-segment-clean.png", "medium-road-node-clean.png")]
    [InlineData("Oneway Road|NExt1LOneway", "RemoveMarkings", "oneway-clean.png", "oneway-clean.png")]
    [InlineData("Highway|Highway", "RemoveMarkings", "highway-node-clean.png", "highway-node-clean.png")]
    [InlineData("Highway|Highway", "CleanRoads", "highway-segment-clean.png", "highway-node-clean.png")]
    [InlineData("Basic Road|Unknown", "CleanRoads", null, null)]
    public void PicksTheTextureForEachOption(string description, string? option, string? segment, string? node)
    {
        // Every slot of the named bool[] option is set to true, so the option holds for whatever
        // road type the class maps to.
        var city = Load(o => { if (option != null) Array.Fill((bool[])typeof(Options).GetField(option)!.GetValue(o)!, true); }, description);

        // A class the mod does not handle, such as Unknown, gets no texture even with CleanRoads
        // on.
        Assert.Equal(segment, FileOf(city.prefabs[0].m_segments[0].m_material));
        Assert.Equal(node, FileOf(city.prefabs[0].m_nodes[0].m_material));
    }

    [Fact]
    public void PatchesTheLodAtlas()
    {
        Load(o => { }, "Basic Road|Small Road");
        var atlas = NetManager.instance.m_lodAprAtlas;

        // City sets the two pixels to (0.2, 0.5, 0.1) and (0.3, 0.3, 0). After loading, the first
        // reads 51, 128, 230, so only its blue has moved. The second stays at 76, 76, 0.
        Assert.Equal(new Color32(51, 128, 230, 255), (Color32)atlas.GetPixel(0, 0));
        Assert.Equal(new Color32(76, 76, 0, 255), (Color32)atlas.GetPixel(1, 0));
    }

    [Theory]
    [InlineData(false, false, "Road Arrow F,Random Street Prop,Street Lamp")]
    [InlineData(true, false, "Random Street Prop,Street Lamp")]
    [InlineData(false, true, "Road Arrow F,Street Lamp")]
    public void RemovesArrowsAndRandomPropsEachByItsOption(bool arrows, bool randomProps, string left)
    {
        // Fresh options have both flags off. Props with a null m_finalProp count as removed, and
        // Street Lamp remains in every case.
        var city = Load(o => { o.RemoveArrows[0] = arrows; o.RemoveRandomProps[0] = randomProps; }, "Basic Road|Small Road");

        var props = city.prefabs[0].m_lanes[0].m_laneProps.m_props.Where(p => p.m_finalProp != null);
        Assert.Equal(left, string.Join(",", props.Select(p => p.m_finalProp.name)));
    }

    [Fact]
    public void GivesFarLodDistanceToEveryRoadInData()
    {
        // The Tram road gets the far distance on both its segment and its node, while Gravel Road
        // keeps 0.
        var city = Load(o => { }, "Tram Track|Tram", "Gravel Road|Gravel Road");

        Assert.Equal(100000f, city.prefabs[0].m_segments[0].m_lodRenderDistance);
        Assert.Equal(100000f, city.prefabs[0].m_nodes[0].m_lodRenderDistance);
        Assert.Equal(0f, city.prefabs[1].m_segments[0].m_lodRenderDistance);
    }
}

// Stand-in for the game's level loading: builds a city from prefab descriptions, then hands it to the mod.
using System.Collections.Generic;
using System.Linq;
using ICities;
using UnityEngine;

public class City
{
    public readonly List<NetInfo> prefabs = new List<NetInfo>();

    /// <summary>
    /// Each description is "Prefab name|Class name|material,material" (materials optional). Every prefab gets a
    /// segment mesh per material, one node mesh, a lane with three props, and one placed node and segment.
    /// </summary>
    public City(IEnumerable<string> descriptions)
    {
        UnityEngine.Object.all.Clear();
        PrefabCollection<NetInfo>.loaded.Clear();
        var net = NetManager.instance;
        net.updatedNodes.Clear();
        net.updatedSegments.Clear();

        foreach (var description in descriptions)
        {
            var parts = description.Split('|');
            var materials = parts.Length > 2 ? parts[2].Split(',') : new[] { parts[0] };
            prefabs.Add(new NetInfo
            {
                name = parts[0],
                m_class = new ItemClass { name = parts[1] },
                m_segments = materials.Select(m => new NetInfo.Segment { m_material = new Material { name = m }, m_segmentMaterial = new Material { name = m } }).ToArray(),
                m_nodes = new[] { new NetInfo.Node { m_material = new Material { name = parts[0] }, m_nodeMaterial = new Material { name = parts[0] } } },
                m_lanes = new[]
                {
                    new NetInfo.Lane
                    {
                        m_laneProps = new NetLaneProps
                        {
                            m_props = new[] { "Road Arrow F", "Random Street Prop", "Street Lamp" }
                                .Select(p => new NetLaneProps.Prop { m_finalProp = new PropInfo { name = p } }).ToArray()
                        }
                    }
                }
            });
        }

        PrefabCollection<NetInfo>.loaded.AddRange(prefabs);
        net.m_nodes.m_buffer = new NetNode[prefabs.Count + 1];
        net.m_segments.m_buffer = new NetSegment[prefabs.Count + 1];
        for (var i = 0; i < prefabs.Count; i++)
        {
            net.m_nodes.m_buffer[i + 1] = new NetNode { m_flags = NetNode.Flags.Created, Info = prefabs[i] };
            net.m_segments.m_buffer[i + 1] = new NetSegment { m_flags = NetSegment.Flags.Created, Info = prefabs[i] };
        }

        net.m_lodAprAtlas = new Texture2D(2, 1);
        net.m_lodAprAtlas.SetPixel(0, 0, new Color(0.2f, 0.5f, 0.1f));
        net.m_lodAprAtlas.SetPixel(1, 0, new Color(0.3f, 0.3f, 0f));
    }

    /// <summary>Tells the mod's loading extension that the level has loaded, then runs the queued simulation actions.</summary>
    public void Load(LoadingExtensionBase extension)
    {
        extension.OnLevelLoaded(LoadMode.LoadGame);
        SimulationManager.instance.SimulationStep();
    }
}

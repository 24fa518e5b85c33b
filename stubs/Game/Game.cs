// Stand-in for the game's own types (global namespace): only the members that the mod and the host call.
using System;
using System.Collections.Generic;
using ColossalFramework;
using UnityEngine;

public class ItemClass
{
    public string name;
}

public class PropInfo : UnityEngine.Object
{
}

public class NetLaneProps
{
    public class Prop
    {
        public PropInfo m_finalProp;
    }

    public Prop[] m_props;
}

public class NetInfo : UnityEngine.Object
{
    public class Segment
    {
        public Material m_material, m_segmentMaterial;
        public float m_lodRenderDistance;
    }

    public class Node
    {
        public Material m_material, m_nodeMaterial;
        public float m_lodRenderDistance;
    }

    public class Lane
    {
        public NetLaneProps m_laneProps;
    }

    public ItemClass m_class;
    public Color m_color;
    public Segment[] m_segments;
    public Node[] m_nodes;
    public Lane[] m_lanes;
}

public struct NetNode
{
    public enum Flags
    {
        None,
        Created
    }

    public Flags m_flags;
    public NetInfo Info;
}

public struct NetSegment
{
    public enum Flags
    {
        None,
        Created
    }

    public Flags m_flags;
    public NetInfo Info;
}

public class Array16<T>
{
    public T[] m_buffer;
}

/// <summary>Holds the placed network and records which renderers were refreshed, so the host can show it.</summary>
public class NetManager : Singleton<NetManager>
{
    public Texture2D m_lodAprAtlas;
    public Array16<NetNode> m_nodes = new Array16<NetNode>();
    public Array16<NetSegment> m_segments = new Array16<NetSegment>();
    public List<ushort> updatedNodes = new List<ushort>(), updatedSegments = new List<ushort>();

    public void UpdateNodeRenderer(ushort node, bool update) => updatedNodes.Add(node);

    public void UpdateSegmentRenderer(ushort segment, bool update) => updatedSegments.Add(segment);

    public void UpdateNodeColors()
    {
    }

    public void UpdateSegmentColors()
    {
    }
}

/// <summary>Queues actions for the simulation thread; the host runs the queue after the level loads.</summary>
public class SimulationManager : Singleton<SimulationManager>
{
    readonly Queue<Action> actions = new Queue<Action>();

    public void AddAction(Action action) => actions.Enqueue(action);

    public void SimulationStep()
    {
        while (actions.Count > 0)
            actions.Dequeue()();
    }
}

public static class PrefabCollection<T>
{
    internal static readonly List<T> loaded = new List<T>();

    public static uint LoadedCount() => (uint)loaded.Count;

    public static T GetLoaded(uint index) => loaded[(int)index];
}

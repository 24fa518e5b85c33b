/*
 * Clears matching props from the lanes of loaded network prefabs. Remove queues one simulation
 * action that walks each loaded prefab, its lanes and their props, and drops a prop's final prop
 * when its name is in RoadArrows and the arrow option is on, or in RandomProps and the random prop
 * option is on.
 */
namespace RoadColorChanger
{
    using ColossalFramework;
    using System;
    using System.Linq;

    public class Remover
    {
        /// <summary>
        /// Names are matched whole with Contains, so a name with an extra suffix or different case
        /// is left alone.
        /// </summary>
        public static string[] RoadArrows { get; } =
        {
            "Road Arrow F",
            "Road Arrow FR",
            "Road Arrow L",
            "Road Arrow LF",
            "Road Arrow LFR",
            "Road Arrow LR",
            "Road Arrow R"
        };

        public static string[] RandomProps { get; } =
        {
            "Random Street Prop",
            "Random Street Prop NoParking"
        };

        public static void Remove()
        {
            // The scan runs later as a queued simulation action, not during the call to Remove.
            SimulationManager.instance.AddAction(() =>
            {
                for (uint i = 0; i < PrefabCollection<NetInfo>.LoadedCount(); ++i)
                {
                    var networkInfo = PrefabCollection<NetInfo>.GetLoaded(i);
                    // Unity's object test is false for destroyed prefabs as well as null ones, so
                    // both are skipped.
                    if (!networkInfo)
                    {
                        continue;
                    }

                    var lanes = networkInfo.m_lanes;
                    if (lanes == null)
                    {
                        continue;
                    }

                    foreach (var lane in lanes)
                    {
                        if (lane == null || lane.m_laneProps == null || lane.m_laneProps.m_props == null)
                        {
                            continue;
                        }

                        foreach (var laneProp in lane.m_laneProps.m_props)
                        {
                            if (laneProp == null || laneProp.m_finalProp == null)
                            {
                                continue;
                            }

                            if ((Mod.Options.RemoveArrows[0] && RoadArrows.Contains(laneProp.m_finalProp.name)) ||
                                (Mod.Options.RemoveRandomProps[0] && RandomProps.Contains(laneProp.m_finalProp.name)))
                            {
                                // Only the reference is cleared and the entry stays in the array;
                                // the null check above skips it on any later run.
                                laneProp.m_finalProp = null;
                            }
                        }
                    }
                }
            });
        }
    }
}

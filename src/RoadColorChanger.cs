/*
 * Restyles road networks when a level loads. It rewrites the blue channel of the shared LOD APR
 * atlas, loads replacement PNG textures from the mod's Resources folder into a table keyed by
 * prefab name, and writes them into the _APRMap slot of segment and node materials. It also
 * applies a colour per road category to prefabs and to the nodes and segments already placed.
 * OnLevelLoaded sets the order of these steps: LoadAllTextures fills the table, and
 * SetPrefabTextures reads it through GetSegmentTexture and GetNodeTexture, which pick an array
 * slot from the option flags for the road's category. GetRoadType derives that category from the
 * same class-name arrays that ChangeColor uses, so those arrays decide both the colour and the
 * texture choice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ColossalFramework;
using ColossalFramework.Plugins;
using UnityEngine;


namespace RoadColorChanger
{
    /// <summary>
    /// The texture table is instance state, so LoadAllTextures and SetAllPrefabTextures must run on
    /// the same instance. The name arrays, GetResourcesPath and the LOD patch are static and need
    /// no instance.
    /// </summary>
    public class RoadColorChanger : Singleton<RoadColorChanger>
    {
        /// <summary>
        /// Walks the plugin list in order and returns the Resources subfolder of the first mod
        /// folder that contains RoadColorChanger.dll. Later plugins are not checked once a match is
        /// found.
        /// </summary>
        internal static string GetResourcesPath()
        {
            foreach (var info in PluginManager.instance.GetPluginsInfo())
            {
                if (File.Exists(Path.Combine(info.modPath, "RoadColorChanger.dll")))
                {
                    return Path.Combine(info.modPath, "Resources");
                }
            }

            // A null result makes LoadAllTextures return before it clears the table. Texture
            // assignment then works from whatever the table already holds, which on a first load
            // is nothing.
            return null;
        }
        /// <summary>
        /// Swaps NetManager's shared LOD APR atlas for a patched copy. If patching throws,
        /// PatchAPRTexture hands back the same atlas, so the assignment leaves it unchanged.
        /// </summary>
        public static void PatchLODs()
        {
            NetManager.instance.m_lodAprAtlas = PatchAPRTexture(NetManager.instance.m_lodAprAtlas);
        }

        /// <summary>
        /// Builds a same-sized copy pixel by pixel, forcing blue to 0.9 on any pixel whose blue is
        /// above zero. For example, (0.2, 0.5, 0.1, 0.4) becomes (0.2, 0.5, 0.9, 1.0), because the
        /// three-argument Color constructor sets alpha to 1. Pixels with blue exactly 0 are copied
        /// with all four channels intact.
        /// </summary>
        public static Texture2D PatchAPRTexture(Texture2D texture)
        {
            // Any exception during the copy returns the input texture itself, so a failed patch
            // leaves the caller with the original atlas rather than a half-written one.
            try
            {
                // Every pixel of this new texture is overwritten by the loop below, so its initial
                // contents never show.
                var newTexture = new Texture2D(texture.width, texture.height);
                newTexture.anisoLevel = 8;

                for (var y = 0; y < newTexture.height; y++)
                {
                    for (var x = 0; x < newTexture.width; x++)
                    {
                        // The test is strictly greater than zero. Even a faint blue value such as
                        // 0.004 is lifted to 0.9.
                        if (texture.GetPixel(x, y).b > 0.0)
                        {
                            // GetPixel is called three times here for the same coordinate. Only r
                            // and g are kept from the source, and alpha is reset to 1 as described
                            // above.
                            newTexture.SetPixel(x, y, new Color(texture.GetPixel(x, y).r, texture.GetPixel(x, y).g, 0.9f));
                        }
                        else
                        {
                            newTexture.SetPixel(x, y, texture.GetPixel(x, y));
                        }
                    }
                }

                // Apply pushes the SetPixel changes to the GPU copy. Without it, the returned
                // texture would render with its initial contents instead of the patched pixels.
                newTexture.Apply();

                return newTexture;
            }
            catch (Exception)
            {
                return texture;
            }
        }
        /// <summary>
        /// The order matters. Textures must be in the dictionary before SetAllPrefabTextures reads
        /// it, and colours are applied after the textures. Arrow and random prop removal runs last and only
        /// when the first slot of either option is set.
        /// </summary>
        public void OnLevelLoaded()
        {
            // The LOD patch does not depend on the Resources folder, so it runs even when no
            // replacement textures can be loaded.
            PatchLODs();

            // When GetResourcesPath finds nothing, this call returns early and leaves the table as
            // it was, and the following call assigns textures from that unchanged table.
            LoadAllTextures();
            SetAllPrefabTextures();

            ChangeAllColors();

            // Only slot 0 of each option array is read here, and Remover.Remove runs once even
            // when both flags are set.
            if (Mod.Options.RemoveArrows[0] || Mod.Options.RemoveRandomProps[0])
                Remover.Remove();
        }

        /// <summary>
        /// Calls ChangeColor for each RoadType value below Count. Tiny and SmallHeavy are
        /// recoloured only when Mod.isNExt2Enabled is set; every other value is always recoloured.
        /// </summary>
        internal void ChangeAllColors()
        {
            for (var i = 0; i < (int)RoadType.Count; i++)
            {
                var roadType = (RoadType)i;

                // Both of these categories take the continue path whether or not the flag is set.
                // This keeps them from reaching the unconditional call below a second time.
                if (roadType == RoadType.Tiny || roadType == RoadType.SmallHeavy)
                {
                    if (Mod.isNExt2Enabled)
                    {
                        ChangeColor(roadType);
                    }

                    continue;
                }

                // Reached by every value other than Tiny and SmallHeavy, including Highway, which
                // ChangeColor handles in its default branch.
                ChangeColor(roadType);
            }
        }
        /// <summary>
        /// These arrays hold NetInfo class names (m_class.name), not prefab names. Matching in
        /// ChangeColor and GetRoadType uses Enumerable.Contains, so it is exact and case-sensitive.
        /// If a class name sat in two arrays, GetRoadType would use the first one it checks, in the
        /// order tiny, small, smallHeavy, medium, large, highway.
        /// </summary>
        public static string[] tinyRoadNames { get; } = { "Gravel Road", "NExt2LAlley", "NExt1LOnewayWithParking", "NExt1LOneway" };
        public static string[] smallRoadNames { get; } = { "Small Road", "NEXTbasicroadpaintedmedian", "NEXTbasicroadmedianGround", "NEXTbasicroadmedianGroundGrass", "NEXTbasicroadmedianGroundTrees" };
        public static string[] smallHeavyRoadNames { get; } = { "NExtSmall3LRoad", "NExtSmall4LRoad", "NextSmall4LRoadTunnel" };
        public static string[] mediumRoadNames { get; } = { "Medium Road", "NExtMediumRoad", "NExtMediumRoadTL" };
        public static string[] largeRoadNames { get; } = { "Large Road", "NExtXLargeRoad" };
        public static string[] highwayNames { get; } = { "Highway", "NExtHighway1L", "NExtHighway2L", "NExtHighway4L", "NExtHighway5L", "NExtHighway6L" };

        public static string[] highwayPrefabNames { get; } =
        {
            "HighwayRamp",
            "Small Rural Highway",  "Rural Highway",
            "Highway", "Highway Barrier",
            "Four-Lane Highway",
            "Two Lane Highway Twoway", "Five-Lane Highway", 
            "Large Highway",
            "Two Lane Highway Twoway Barrier",
            "Two Lane Highway", "Two Lane Highway Barrier",
            "Four Lane Highway", "Four Lane Highway Barrier",
        };

        /// <summary>
        /// Maps a NetInfo name to 13 texture slots, whose meaning follows the file names loaded
        /// into them. Slots 0 and 1 hold the node and segment textures, 2 the marking-free texture,
        /// 3 and 4 the clean node and segment, and 5 and 6 the clean-node and clean-segment. Slots
        /// 7–9 hold bus-stop-on-one-side segments and 10–12 bus-stops-on-both-sides segments. Slots
        /// that no branch fills stay null.
        /// </summary>
        private Dictionary<String, Texture2D[]> textures = new Dictionary<String, Texture2D[]>();

        /// <summary>
        /// Returns null when the file is absent. Otherwise it decodes the PNG bytes into a texture,
        /// sets filtering and compresses it. LoadImage replaces the initial 1x1 size with the size
        /// of the decoded image.
        /// </summary>
        private Texture2D LoadTexture(string path)
        {
            if (!File.Exists(path))
                return null;

            var data = File.ReadAllBytes(path);

            if (data == null)
                return null;

            // The final argument asks for mipmaps, which the trilinear filtering set below blends
            // between.
            var texture = new Texture2D(1, 1, TextureFormat.DXT5, true);
            texture.LoadImage(data);
            texture.Apply();

            texture.anisoLevel = 8;
            texture.filterMode = FilterMode.Trilinear;

            // Compress(true) converts the texture to a DXT format with the higher-quality setting.
            // It runs after Apply so that the decoded pixels are what get compressed.
            texture.Compress(true);

            return texture;
        }

        /// <summary>
        /// Visits every loaded NetInfo and creates one 13-slot entry per distinct name. It fills
        /// the slots from the first branch of the if-else chain that matches the name, so branch
        /// order decides overlaps. A name that matches no branch still gets an entry of all nulls,
        /// which both texture getters turn into a null result. An exception is logged for that
        /// prefab only, and its entry stays in the table with whatever slots were filled before the
        /// throw.
        /// </summary>
        private void LoadAllTextures()
        {
            var resourcesPath = GetResourcesPath();

            if (resourcesPath == null)
                return;

            // Clearing here makes each call rebuild the table from the prefabs currently loaded,
            // instead of keeping entries from an earlier level.
            textures.Clear();
            foreach (var networkInfo in Resources.FindObjectsOfTypeAll<NetInfo>())
            {
                try
                {
                    // A second NetInfo with an already-seen name skips loading and later reads the
                    // same entry through its name.
                    if (!textures.TryGetValue(networkInfo.name, out _))
                    {
                        textures.Add(networkInfo.name, new Texture2D[13]);

                        // This branch is tested before the Highway checks, so any name beginning
                        // "HighwayRamp" gets the ramp files. "Highway Barrier" does not begin with
                        // that string, so it falls to the next branch through its "Highway "
                        // prefix.
                        if (networkInfo.name.StartsWith("HighwayRamp"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "highway-ramp-node-clean.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "highway-ramp-segment-clean.png"));
                        }
                        else if (networkInfo.name == "Highway" || networkInfo.name.StartsWith("Highway "))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "highway-node-clean.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "highway-segment-clean.png"));
                        }
                        else if (networkInfo.name.StartsWith("Five-Lane Highway"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "five-lane-highway-node-clean.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "five-lane-highway-segment-clean.png"));
                        }
                        else if (networkInfo.name.StartsWith("Four-Lane Highway"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "four-lane-highway-node-clean.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "four-lane-highway-segment-clean.png"));
                        }
                        else if (networkInfo.name.StartsWith("Four Lane Highway"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "four_lane-highway-node-clean.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "four_lane-highway-segment-clean.png"));
                        }
                        else if (networkInfo.name.StartsWith("Large Highway"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "large-highway-node-clean.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "large-highway-segment-clean.png"));
                        }
                        else if (networkInfo.name.StartsWith("Rural Highway"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "rural-highway-node-clean.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "rural-highway-segment-clean.png"));
                        }
                        else if (networkInfo.name.StartsWith("Small Rural Highway"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "small-rural-highway-node-clean.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "small-rural-highway-segment-clean.png"));
                        }
                        else if (networkInfo.name.Contains("Two Lane Highway") && !networkInfo.name.Contains("Twoway"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "twolane-highway-node-clean.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "twolane-highway-segment-clean.png"));
                        }
                        else if (networkInfo.name.Contains("Two Lane Highway") && networkInfo.name.Contains("Twoway"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "twolane-highway-twoway-node-clean.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "twolane-highway-twoway-segment-clean.png"));
                        }
                        else if (networkInfo.name.Equals("Asymmetrical Three Lane Road Elevated") || networkInfo.name.Equals("Asymmetrical Three Lane Road Bridge"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "asymmetrical-three-lane-road-elevated-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "asymmetrical-three-lane-road-elevated-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "asymmetrical-three-lane-road-elevated-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "asymmetrical-three-lane-road-elevated-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "asymmetrical-three-lane-road-elevated-segment-clean.png"));
                        }
                        else if (networkInfo.name.Equals("Asymmetrical Three Lane Road"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "asymmetrical-three-lane-road-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "asymmetrical-three-lane-road-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "asymmetrical-three-lane-road-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "asymmetrical-three-lane-road-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "asymmetrical-three-lane-road-segment-clean.png"));
                        }
                        else if (networkInfo.name.Equals("Basic Road Bicycle"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "basic-road-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "basic-road-bicycle-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "basic-road-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "basic-road-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "basic-road-bicycle-segment-clean.png"));
                        }
                        else if (networkInfo.name.Equals("Basic Road") || networkInfo.name.Equals("Basic Road Tram"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "basic-road-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "basic-road-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "basic-road-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "basic-road-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "basic-road-segment-clean.png"));
                        }
                        else if (networkInfo.name.Contains("Basic Road Elevated") || networkInfo.name.Contains("Basic Road Bridge"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "basic-road-elevated-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "basic-road-elevated-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "basic-road-elevated-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "basic-road-elevated-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "basic-road-elevated-segment-clean.png"));
                        }
                        else if (networkInfo.name.Contains("Basic Road Decoration"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decorations-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decorations-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decorations-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decorations-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decorations-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decorations-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decorations-clean-segment.png"));

                            textures[networkInfo.name][7] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decoration-busside-segment.png"));
                            textures[networkInfo.name][8] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decoration-busside-segment-clean.png"));
                            textures[networkInfo.name][9] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decoration-busside-clean-segment.png"));
                            textures[networkInfo.name][10] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decoration-busboth-segment.png"));
                            textures[networkInfo.name][11] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decoration-busboth-segment-clean.png"));
                            textures[networkInfo.name][12] = LoadTexture(Path.Combine(resourcesPath, "basic-road-decoration-busboth-clean-segment.png"));
                        }
                        else if (networkInfo.name.Contains("Avenue Large With Buslanes Grass"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-bus-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-bus-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-bus-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-bus-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-bus-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-bus-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-bus-clean-segment.png"));
                        }
                        else if (networkInfo.name.Contains("Avenue Large With Grass"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-grass-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-grass-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-grass-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-grass-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-grass-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-grass-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "avenue-large-grass-clean-segment.png"));
                        }
                        else if (networkInfo.name.Equals("Medium Road Bicycle"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bicycle-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bicycle-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bicycle-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bicycle-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bicycle-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bicycle-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bicycle-clean-segment.png"));
                        }
                        else if (networkInfo.name.Equals("Medium Road Bus"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bus-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bus-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bus-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bus-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bus-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bus-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "medium-road-bus-clean-segment.png"));
                        }
                        else if (networkInfo.name.Equals("Medium Road Tram"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "medium-road-tram-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "medium-road-tram-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "medium-road-tram-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "medium-road-tram-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "medium-road-tram-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "medium-road-tram-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "medium-road-tram-clean-segment.png"));
                        }
                        else if (networkInfo.name.Equals("Medium Road") || networkInfo.name.Equals("Medium Road Monorail") || networkInfo.name.Equals("Medium Road Monorail Station"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "medium-road-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "medium-road-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "medium-road-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "medium-road-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "medium-road-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "medium-road-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "medium-road-clean-segment.png"));
                        }
                        else if (networkInfo.name.Equals("Medium Road Elevated Bike") || networkInfo.name.Equals("Medium Road Bridge Bike"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bike-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bike-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bike-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bike-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bike-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bike-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bike-clean-segment.png"));
                        }
                        else if (networkInfo.name.Equals("Medium Road Elevated Bus") || networkInfo.name.Equals("Medium Road Bridge Bus"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bus-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bus-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bus-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bus-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bus-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bus-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-bus-clean-segment.png"));
                        }
                        else if (networkInfo.name.Equals("Medium Road Elevated Tram") || networkInfo.name.Equals("Medium Road Bridge Tram"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-tram-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-tram-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-tram-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-tram-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-tram-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-tram-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-tram-clean-segment.png"));
                        }
                        else if (networkInfo.name.Equals("Medium Road Elevated") || networkInfo.name.Equals("Medium Road Bridge"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "medium-road-elevated-clean-segment.png"));
                        }
                        else if (networkInfo.name.Contains("Medium Road Decoration"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "medium-road-decoration-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "medium-road-decoration-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "medium-road-decoration-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "medium-road-decoration-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "medium-road-decoration-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "medium-road-decoration-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "medium-road-decoration-clean-segment.png"));
                        }
                        else if (networkInfo.name.Equals("Oneway Road") || networkInfo.name.Equals("Oneway Road Tram"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "oneway-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "oneway-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "oneway-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "oneway-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "oneway-segment-clean.png"));
                        }
                        else if (networkInfo.name.Contains("Oneway Road Elevated") || networkInfo.name.Contains("Oneway Road Bridge"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "oneway-elevated-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "oneway-elevated-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "oneway-elevated-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "oneway-elevated-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "oneway-elevated-segment-clean.png"));
                        }
                        else if (networkInfo.name.Contains("Oneway Road Decoration"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-segment-clean.png"));
                            textures[networkInfo.name][5] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-clean-node.png"));
                            textures[networkInfo.name][6] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-clean-segment.png"));

                            textures[networkInfo.name][7] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-busside-segment.png"));
                            textures[networkInfo.name][8] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-busside-segment-clean.png"));
                            textures[networkInfo.name][9] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-busside-clean-segment.png"));
                            textures[networkInfo.name][10] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-busboth-segment.png"));
                            textures[networkInfo.name][11] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-busboth-segment-clean.png"));
                            textures[networkInfo.name][12] = LoadTexture(Path.Combine(resourcesPath, "oneway-decoration-busboth-clean-segment.png"));
                        }
                        else if (networkInfo.name.Equals("Small Road Monorail"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "small-road-monorail-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "small-road-monorail-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "small-road-monorail-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "small-road-monorail-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "small-road-monorail-segment-clean.png"));
                        }
                        else if (networkInfo.name.Equals("Small Road Monorail Elevated") || networkInfo.name.Equals("Small Road Monorail Bridge"))
                        {
                            textures[networkInfo.name][0] = LoadTexture(Path.Combine(resourcesPath, "small-road-monorail-elevated-node.png"));
                            textures[networkInfo.name][1] = LoadTexture(Path.Combine(resourcesPath, "small-road-monorail-elevated-segment.png"));
                            textures[networkInfo.name][2] = LoadTexture(Path.Combine(resourcesPath, "small-road-monorail-elevated-clean.png"));
                            textures[networkInfo.name][3] = LoadTexture(Path.Combine(resourcesPath, "small-road-monorail-elevated-node-clean.png"));
                            textures[networkInfo.name][4] = LoadTexture(Path.Combine(resourcesPath, "small-road-monorail-elevated-segment-clean.png"));
                        }
                    }
                }
                catch (Exception e)
                {
                    // The warning is logged and the loop moves on, so one bad prefab does not stop
                    // the remaining prefabs from loading.
                    Debug.LogWarning(e);
                }
            }
        }

        /// <summary>
        /// Picks a name list and an option colour for the category; the default branch covers
        /// Highway and any other value, including Count. The cast to Color32 and then to Color
        /// rescales channels from 0–255 to 0–1, so 128 becomes about 0.502. The colour goes onto
        /// every loaded prefab of the category first, then onto the prefab behind each matching
        /// live node and segment, and renderer updates are queued for those.
        /// </summary>
        public void ChangeColor(RoadType roadType)
        {
            string[] roadNames;
            Color col;

            switch (roadType)
            {
                case RoadType.Tiny:
                    roadNames = tinyRoadNames;
                    col = (Color32)Mod.Options.Tiny;
                    break;

                case RoadType.Small:
                    roadNames = smallRoadNames;
                    col = (Color32)Mod.Options.Small;
                    break;

                case RoadType.SmallHeavy:
                    roadNames = smallHeavyRoadNames;
                    col = (Color32)Mod.Options.SmallHeavy;
                    break;

                case RoadType.Medium:
                    roadNames = mediumRoadNames;
                    col = (Color32)Mod.Options.Medium;
                    break;

                case RoadType.Large:
                    roadNames = largeRoadNames;
                    col = (Color32)Mod.Options.Large;
                    break;

                default:
                    roadNames = highwayNames;
                    col = (Color32)Mod.Options.Highway;
                    break;
            }

            // Monochrome replaces only the colour. The category still decides which prefabs
            // receive it, so calling this for each category paints all of them with Global.
            if (Mod.Options.Monochrome)
            {
                col = (Color32)Mod.Options.Global;
            }

            // This pass colours prefabs whether or not any placed node or segment uses them, so
            // roads built later pick up the colour as well.
            foreach (var info in Resources.FindObjectsOfTypeAll<NetInfo>())
            {
                if (info == null)
                    continue;

                if (roadNames.Contains(info.m_class.name))
                {
                    info.m_color = col;
                }
            }

            // The loop index is a ushort compared against the buffer length. Each slot with no
            // flags or no Info is skipped before its class name is checked.
            var nodeBufferLength = NetManager.instance.m_nodes.m_buffer.Length;
            for (ushort nodeId = 0; nodeId < nodeBufferLength; ++nodeId)
            {
                var node = NetManager.instance.m_nodes.m_buffer[nodeId];

                if (node.m_flags == NetNode.Flags.None)
                    continue;

                if (node.Info == null)
                    continue;

                if (roadNames.Contains(node.Info.m_class.name))
                {
                    // The prefab colour is written again here, already set in the pass above. The
                    // renderer update then makes this placed node redraw with that colour.
                    node.Info.m_color = col;
                    NetManager.instance.UpdateNodeRenderer(nodeId, update: true);
                }
            }
            // One node-colour refresh after all per-node renderer updates, instead of one per
            // node.
            NetManager.instance.UpdateNodeColors();

            var segmentBufferLength = NetManager.instance.m_segments.m_buffer.Length;
            for (ushort segmentId = 0; segmentId < segmentBufferLength; ++segmentId)
            {
                var segment = NetManager.instance.m_segments.m_buffer[segmentId];

                if (segment.m_flags == NetSegment.Flags.None)
                    continue;

                if (segment.Info == null)
                    continue;

                if (roadNames.Contains(segment.Info.m_class.name))
                {
                    segment.Info.m_color = col;
                    NetManager.instance.UpdateSegmentRenderer(segmentId, update: true);
                }
            }
            // One segment-colour refresh after all per-segment renderer updates, in the same way
            // as for nodes.
            NetManager.instance.UpdateSegmentColors();
        }

        /// <summary>
        /// Runs SetPrefabTextures over every loaded NetInfo, after dropping null entries from the
        /// FindObjectsOfTypeAll result.
        /// </summary>
        internal void SetAllPrefabTextures()
        {
            var roadNetInfo = Resources.FindObjectsOfTypeAll<NetInfo>().Where(p => p != null);

            foreach (var networkInfo in roadNetInfo)
            {
                SetPrefabTextures(networkInfo);
            }
        }
        /// <summary>
        /// Writes a table texture into the _APRMap slot of each segment and node material of the
        /// prefab. Parts whose material name contains "monorail", "tram-rail" or "cable" in any
        /// case are skipped, so they keep their own maps. A part gets the long LOD render distance
        /// only when a texture was found for it.
        /// </summary>
        private void SetPrefabTextures(NetInfo prefab)
        {
            if (prefab == null)
                return;

            foreach (var segment in prefab.m_segments)
            {
                if (segment == null)
                    continue;

                if (segment.m_material == null)
                    continue;

                if (segment.m_material.name.ToLower().Contains("monorail") || segment.m_material.name.ToLower().Contains("tram-rail") || segment.m_material.name.ToLower().Contains("cable"))
                    continue;

                // Only decoration prefabs pass a bus-stop value, chosen from the segment material
                // name, and "busside" is tested before "busboth". For example, a "Basic Road
                // Decoration Trees" segment whose material name contains "busboth" asks for
                // BusStopSegment.Both. With markings removed for Small roads, that resolves to
                // slot 12.
                var texture = prefab.name.Contains("Basic Road Decoration") || prefab.name.Contains("Oneway Road Decoration")
                    ? (segment.m_material.name.ToLower().Contains("busside")
                            ? GetSegmentTexture(prefab, BusStopSegment.Side) :
                        segment.m_material.name.ToLower().Contains("busboth")
                            ? GetSegmentTexture(prefab, BusStopSegment.Both)
                    : GetSegmentTexture(prefab))
                : GetSegmentTexture(prefab);

                if (texture != null)
                {
                    // The same texture is set on both m_segmentMaterial and m_material, so both
                    // materials of the segment carry the new map.
                    segment.m_segmentMaterial.SetTexture("_APRMap", texture);
                    segment.m_material.SetTexture("_APRMap", texture);
                    segment.m_lodRenderDistance = 100000f;
                }

                // For this one prefab, every segment that was not skipped copies _MainTex from the
                // first segment of the first NetInfo named "Medium Road Decoration Trees". The
                // copy goes only onto m_segmentMaterial. The implicit bool test on the texture is
                // false for null or destroyed Unity objects, so in those cases the texture is left
                // as it was.
                if (prefab.name.Equals("Medium Road Decoration Grass"))
                {
                    var mainTexture = Resources.FindObjectsOfTypeAll<NetInfo>()
                        .Where(info => info.name == "Medium Road Decoration Trees").ToArray()[0].m_segments[0].m_material.GetTexture("_MainTex");
                    if (mainTexture)
                        segment.m_segmentMaterial.SetTexture("_MainTex", mainTexture);
                }
            }

            foreach (var node in prefab.m_nodes)
            {
                if (node == null)
                    continue;

                if (node.m_material == null)
                    continue;

                if (node.m_material.name.ToLower().Contains("monorail") || node.m_material.name.ToLower().Contains("tram-rail") || node.m_material.name.ToLower().Contains("cable"))
                    continue;

                // Node textures ignore bus stops, so every node of a prefab gets the same texture.
                var texture = GetNodeTexture(prefab);
                if (texture != null)
                {
                    node.m_nodeMaterial.SetTexture("_APRMap", texture);
                    node.m_material.SetTexture("_APRMap", texture);
                    node.m_lodRenderDistance = 100000f;
                }
            }
        }
        /// <summary>
        /// Returns null when the prefab name has no entry, when GetRoadType gives Count (no case
        /// matches), or when the chosen slot is empty. Option arrays are indexed by category: 0
        /// Tiny, 1 Small, 2 SmallHeavy, 3 Medium, 4 Large, 5 Highway. RemoveMarkings takes
        /// precedence over CleanRoads, which takes precedence over the default segment in slot 1.
        /// Exceptions thrown while choosing are logged and produce null.
        /// </summary>
        private Texture2D GetSegmentTexture(NetInfo prefab, BusStopSegment busStops = BusStopSegment.None)
        {
            Texture2D texture = null;

            if (textures.TryGetValue(prefab.name, out var array))
            {
                try
                {
                    switch (GetRoadType(prefab))
                    {
                        case RoadType.Tiny:
                            texture = Mod.Options.RemoveMarkings[0] ? array[2] : (Mod.Options.CleanRoads[0] ? array[4] : array[1]);
                            break;
                        case RoadType.Small:
                            // The three choices are nested the same way as in other categories,
                            // but decoration prefabs also branch on the bus-stop value. For
                            // example, with RemoveMarkings[1] false, CleanRoads[1] true and
                            // BusStopSegment.Side, a decoration prefab gets slot 8. A
                            // non-decoration Small road ignores the bus-stop value and gets slot
                            // 4.
                            texture = Mod.Options.RemoveMarkings[1]
                                ? (prefab.name.Contains("Decoration")
                                    ? (busStops == BusStopSegment.Both
                                        ? array[12]
                                        : (busStops == BusStopSegment.Side
                                            ? array[9]
                                            : array[6]))
                                    : array[2])
                                : (Mod.Options.CleanRoads[1]
                                    ? (prefab.name.Contains("Decoration")
                                        ? (busStops == BusStopSegment.Both
                                            ? array[11]
                                            : (busStops == BusStopSegment.Side
                                                ? array[8]
                                                : array[4]))
                                        : array[4])
                                    : (prefab.name.Contains("Decoration")
                                        ? (busStops == BusStopSegment.Both
                                            ? array[10]
                                            : (busStops == BusStopSegment.Side
                                                ? array[7]
                                                : array[1]))
                                        : array[1]));
                            break;
                        case RoadType.SmallHeavy:
                            texture = Mod.Options.RemoveMarkings[2] ? array[2] : (Mod.Options.CleanRoads[2] ? array[4] : array[1]);
                            break;
                        case RoadType.Medium:
                            // Medium roads read slot 6 (clean-segment) when markings are removed,
                            // while Tiny, SmallHeavy and Large read slot 2.
                            texture = Mod.Options.RemoveMarkings[3] ? array[6] : (Mod.Options.CleanRoads[3] ? array[4] : array[1]);
                            break;
                        case RoadType.Large:
                            texture = Mod.Options.RemoveMarkings[4] ? array[2] : (Mod.Options.CleanRoads[4] ? array[4] : array[1]);
                            break;
                        case RoadType.Highway:
                            // Highways ignore CleanRoads. Removing markings selects slot 0, which
                            // holds the file loaded as the highway node texture; otherwise slot 1,
                            // the segment, is used.
                            texture = Mod.Options.RemoveMarkings[5] ? array[0] : array[1];
                            break;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning(e);
                }

                if (texture != null)
                    return texture;
            }

            return null;
        }
        /// <summary>
        /// Works like GetSegmentTexture, but RemoveZebraCrossings also selects the marking-free
        /// texture. For Small roads, RemoveMarkings is checked first so decoration prefabs can take
        /// slot 5. A zebra-only removal gives slot 2 to every Small prefab.
        /// </summary>
        private Texture2D GetNodeTexture(NetInfo prefab)
        {
            Texture2D texture = null;

            if (textures.TryGetValue(prefab.name, out var array))
            {
                try
                {
                    switch (GetRoadType(prefab))
                    {
                        case RoadType.Tiny:
                            texture = Mod.Options.RemoveMarkings[0] || Mod.Options.RemoveZebraCrossings[0] ? array[2] : (Mod.Options.CleanRoads[0] ? array[3] : array[0]);
                            break;
                        case RoadType.Small:
                            texture = Mod.Options.RemoveMarkings[1] ? (prefab.name.Contains("Decoration") ? array[5] : array[2]) : (Mod.Options.RemoveZebraCrossings[1] ? array[2] : (Mod.Options.CleanRoads[1] ? array[3] : array[0]));
                            break;
                        case RoadType.SmallHeavy:
                            texture = Mod.Options.RemoveMarkings[2] || Mod.Options.RemoveZebraCrossings[2] ? array[2] : (Mod.Options.CleanRoads[2] ? array[3] : array[0]);
                            break;
                        case RoadType.Medium:
                            // For Medium roads, either flag selects slot 5 (clean-node). For
                            // example, RemoveMarkings[3] false with RemoveZebraCrossings[3] true
                            // still gives slot 5.
                            texture = Mod.Options.RemoveMarkings[3] || Mod.Options.RemoveZebraCrossings[3] ? array[5] : (Mod.Options.CleanRoads[3] ? array[3] : array[0]);
                            break;
                        case RoadType.Large:
                            texture = Mod.Options.RemoveMarkings[4] || Mod.Options.RemoveZebraCrossings[4] ? array[2] : (Mod.Options.CleanRoads[4] ? array[3] : array[0]);
                            break;
                        case RoadType.Highway:
                            // Highway nodes always use slot 0, whatever the option flags say.
                            texture = array[0];
                            break;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning(e);
                }

                if (texture != null)
                    return texture;
            }

            return null;
        }

        /// <summary>
        /// Checks the class name against the arrays in a fixed order and returns the first match.
        /// When nothing matches it returns Count, which neither texture getter has a case for, so
        /// such prefabs get no texture.
        /// </summary>
        private RoadType GetRoadType(NetInfo road)
        {
            if (tinyRoadNames.Contains(road.m_class.name))
                return RoadType.Tiny;

            if (smallRoadNames.Contains(road.m_class.name))
                return RoadType.Small;

            if (smallHeavyRoadNames.Contains(road.m_class.name))
                return RoadType.SmallHeavy;

            if (mediumRoadNames.Contains(road.m_class.name))
                return RoadType.Medium;

            if (largeRoadNames.Contains(road.m_class.name))
                return RoadType.Large;

            if (highwayNames.Contains(road.m_class.name))
                return RoadType.Highway;

            return RoadType.Count;
        }

        /// <summary>
        /// Sets the long LOD render distance on every segment and node of each NetInfo whose prefab
        /// name appears in Data.AllRoadNames. Unlike SetPrefabTextures, this does not depend on
        /// whether a texture was found.
        /// </summary>
        internal void UpdateLodRenderDistance()
        {
            foreach (var networkInfo in Resources.FindObjectsOfTypeAll<NetInfo>())
            {
                if (!Data.AllRoadNames.Contains(networkInfo.name))
                    continue;

                foreach (var segment in networkInfo.m_segments)
                    segment.m_lodRenderDistance = 100000f;

                foreach (var node in networkInfo.m_nodes)
                    node.m_lodRenderDistance = 100000f;
            }
        }
    }
}

namespace RoadColorChanger
{
    using System;
    using ICities;

    /// <summary>
    /// The game calls OnLevelLoaded once a city has loaded.
    /// </summary>
    public class LoadingExtension : LoadingExtensionBase
    {
        public override void OnLevelLoaded(LoadMode mode)
        {
            // The NExt class names all start with "NExt", in any case.
            Mod.isNExt2Enabled = false;
            for (uint i = 0; i < PrefabCollection<NetInfo>.LoadedCount(); ++i)
            {
                var networkInfo = PrefabCollection<NetInfo>.GetLoaded(i);
                if (networkInfo && networkInfo.m_class.name.StartsWith("NExt", StringComparison.OrdinalIgnoreCase))
                    Mod.isNExt2Enabled = true;
            }

            RoadColorChanger.instance.OnLevelLoaded();
            RoadColorChanger.instance.UpdateLodRenderDistance();
        }
    }
}

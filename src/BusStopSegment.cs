/*
 * Enumerates bus stop segment choices, with None at -1 below Side (0) and Both (1).
 */
namespace RoadColorChanger
{
    public enum BusStopSegment : int
    {
        None = -1,
        Side = 0,
        Both = 1
    }
}

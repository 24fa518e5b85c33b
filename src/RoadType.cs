/*
 * Lists road types, implicitly numbered from 0 in declared order.
 */
namespace RoadColorChanger
{
    public enum RoadType : int
    {
        Tiny,
        Small,
        SmallHeavy,
        Medium,
        Large,
        Highway,
        /// <summary>
        /// Count is 6, which equals the number of members above it.
        /// </summary>
        Count
    }
}

/*
 * Lists the color types R, G and B, implicitly numbered 0, 1 and 2.
 */
namespace RoadColorChanger
{
    public enum ColorType : int
    {
        R,
        G,
        B
    }
}

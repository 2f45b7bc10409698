// Stand-in for the engine (UnityEngine): a colour, which nothing here draws.
namespace UnityEngine
{
    public struct Color(float r, float g, float b)
    {
        public static Color red => new(1f, 0f, 0f);
    }
}

// Stand-in for the engine (UnityEngine): a plain colour.
namespace UnityEngine
{
    public struct Color(float r, float g, float b)
    {
        public float r = r, g = g, b = b;

        public static Color red => new(1f, 0f, 0f);
    }
}

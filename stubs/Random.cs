// Stand-in for Unity's Random and inspector attributes, so that the scripts build and run here.
namespace UnityEngine
{
    public static class Random
    {
        // From 0 to 1, both included.
        public static float value => Range(0f, 1f);

        // max is excluded.
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);

        // max is included.
        public static float Range(float min, float max) => min + (max - min) * (System.Random.Shared.Next(0x1000001) / (float)0x1000000);
    }

    public class SerializeField : System.Attribute
    {
    }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class TooltipAttribute : System.Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}

// Stand-in for the Unity engine (4.x API): the Light component (state only, nothing is lit).
namespace UnityEngine
{
    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }

    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2
    }

    public enum LightRenderMode
    {
        Auto = 0,
        ForcePixel = 1,
        ForceVertex = 2
    }

    public sealed partial class Light : Behaviour
    {
        /// <summary>
        /// Plain fields, where Unity's Light has properties; reflection sees fields, not
        /// properties.
        /// </summary>
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f;
        public LightShadows shadows = LightShadows.None;
        public float shadowStrength = 1f;
        public float shadowBias = 0.05f;
        public LightRenderMode renderMode = LightRenderMode.Auto;
    }
}

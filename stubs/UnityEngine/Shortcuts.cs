// Stand-in for the Unity engine: the Unity 4 component shortcuts (audio, animation, particleSystem,
// rigidbody, light, guiText, guiTexture) on Component and GameObject. The types themselves are
// written in their own files; the empty parts here only name their base classes.
namespace UnityEngine
{
    public partial class Texture : Object { }
    public partial class AudioSource : Behaviour { }
    public partial class Animation : Behaviour { }
    public partial class ParticleSystem : Component { }
    public partial class Rigidbody : Component { }
    public partial class Light : Behaviour { }
    public partial class GUIElement : Behaviour { }
    public partial class GUIText : GUIElement { }
    public partial class GUITexture : GUIElement { }

    public partial class Component
    {
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
    }

    public sealed partial class GameObject
    {
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
    }
}

// Stand-in for Unity's built-in components (not Unity itself): they hold their state, and
// nothing is drawn or heard.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    // A unit cube scaled by its transform.
    public class MeshRenderer : Component
    {
        public Material material = new Material();

        public Bounds bounds
        {
            get { return new Bounds { size = transform.localScale }; }
        }

        internal override Component Copy()
        {
            MeshRenderer copy = (MeshRenderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class MeshCollider : Component
    {
        public bool enabled = true;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }
}

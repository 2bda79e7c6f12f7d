// Stand-in for the Unity engine: the built-in components that the game uses. Physics moves a
// Rigidbody of mass 1 with no gravity and no drag. Cameras draw nothing. It is not the engine.
using System.Linq;

namespace UnityEngine
{
    public enum DepthTextureMode { None }

    public enum CameraClearFlags { Skybox, Nothing }

    public class Rigidbody : Component
    {
        private Vector3 force;

        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            this.force = this.force + force;
        }

        internal void Move(float deltaTime)
        {
            velocity = velocity + force * deltaTime;
            force = new Vector3(0, 0, 0);
            transform.position = transform.position + velocity * deltaTime;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;
        public RenderTexture targetTexture;
        public int cullingMask = -1;
        public DepthTextureMode depthTextureMode;
        public CameraClearFlags clearFlags;

        public static Camera main
        {
            get { return PlayerLoop.Live<Camera>().FirstOrDefault(); }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public void CopyFrom(Camera other)
        {
            orthographicSize = other.orthographicSize;
            targetTexture = other.targetTexture;
            cullingMask = other.cullingMask;
            depthTextureMode = other.depthTextureMode;
            clearFlags = other.clearFlags;
        }

        /// <summary>
        /// Render draws nothing in this stub, unlike Unity, which renders the camera's view to its
        /// target.
        /// </summary>
        public void Render()
        {
        }
    }

    public class Canvas : Behaviour
    {
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}

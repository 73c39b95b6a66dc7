// Stand-in for Unity's built-in components: Camera, Collider and Physics.Raycast, Renderer,
// Material, AudioSource, ParticleSystem, Animator, Canvas. There is no renderer: a camera's
// Render only clears the screen to its background colour.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = Color.black;

        public static Camera main
        {
            get
            {
                var go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>The camera looks straight down: screen point (x, y) is the ray from (x, 100, y) along -y.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            // The camera's own transform and projection play no part here, unlike Unity.
            return new Ray(new Vector3(position.x, 100f, position.y), new Vector3(0, -1, 0));
        }

        public void Render()
        {
            Screen.buffer = backgroundColor;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        /// <summary>The nearest active, enabled collider whose box, around its object's position, the ray crosses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (var go in Engine.Objects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var collider in go.GetComponents<Collider>())
                {
                    float distance;
                    // The box ignores the object's rotation and scale, and a ray that starts
                    // inside a box hits it at distance 0; in Unity a collider follows its
                    // transform, and a ray starting inside a collider does not hit it.
                    if (collider.enabled && Crosses(ray, go.transform.position, collider.size, out distance) && distance < hitInfo.distance)
                    {
                        hitInfo = new RaycastHit { collider = collider, distance = distance, point = ray.GetPoint(distance) };
                    }
                }
            }
            return hitInfo.collider != null;
        }

        private static bool Crosses(Ray ray, Vector3 center, Vector3 size, out float distance)
        {
            float near = 0, far = float.MaxValue;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
            float[] max = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - origin[i]) / direction[i];
                float t2 = (max[i] - origin[i]) / direction[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public class Material
    {
        public readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value)
        {
            textureOffsets[name] = value;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying;

        public void Play()
        {
            // It stays true until Stop, because nothing is really played; in Unity it turns false
            // when a non-looping clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AnimationClip : Object { }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    /// <summary>
    /// Play makes a clip current for 0.5 s of game time divided by speed; after that no clip is
    /// current. Triggers are recorded in order.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public readonly List<string> triggers = new List<string>();
        private string state;
        private float stateEnd;

        public void Play(string stateName)
        {
            state = stateName;
            stateEnd = Time.time + 0.5f / (speed > 0 ? speed : 1f);
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (state == null || Time.time >= stateEnd)
            {
                return new AnimatorClipInfo[0];
            }
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state } } };
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public int sortingOrder;

        public static void ForceUpdateCanvases() { }
    }
}

// Stand-in for Unity's camera, raycasts and the parts they meet (Camera, Physics, RaycastHit,
// Rigidbody, SpringJoint, BoxCollider) and for its renderers (Renderer, Material, Texture).
// World units are screen pixels; no physics is simulated.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            // Any enabled camera on an active object counts, the first in Engine.objects order;
            // Unity's Camera.main returns only a camera tagged MainCamera.
            get { return Engine.objects.Where(p => p.activeInHierarchy).Select(p => p.GetComponent<Camera>()).FirstOrDefault(p => p != null && p.enabled); }
        }

        // A straight ray into the screen from the pixel.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
        public Rigidbody rigidbody;
    }

    public static class Physics
    {
        // The nearest box on an active object whose layer is in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject go in Engine.objects.Where(p => p.activeInHierarchy && (layerMask & (1 << p.layer)) != 0))
            {
                // Only box colliders are tested, as axis-aligned boxes around the object's
                // position; Unity also applies the object's rotation and scale.
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null)
                {
                    continue;
                }
                float near = 0f;
                float far = distance;
                Vector3 centre = go.transform.position;
                for (int axis = 0; axis < 3; axis++)
                {
                    float origin = ray.origin[axis];
                    float low = centre[axis] - box.size[axis] / 2;
                    float high = centre[axis] + box.size[axis] / 2;
                    if (ray.direction[axis] == 0)
                    {
                        if (origin < low || origin > high)
                        {
                            far = -1f;
                        }
                        continue;
                    }
                    float t1 = (low - origin) / ray.direction[axis];
                    float t2 = (high - origin) / ray.direction[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, transform = go.transform, rigidbody = go.GetComponent<Rigidbody>() };
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class SpringJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }
}

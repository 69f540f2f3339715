// Stand-in for the Unity engine, not the engine itself: the camera, the 2D colliders, bodies and
// joints that the scripts of src/ use, holding their values with no physics simulation, and the
// point test that their raycasts make.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>
        /// The scripts cast with a zero direction: a point test at origin, which finds the first
        /// active collider whose bounds hold it, or none.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D collider = Colliders().FirstOrDefault(c => c.bounds.Contains(origin));
            return new RaycastHit2D { collider = collider, point = origin };
        }

        internal static List<Collider2D> Colliders()
        {
            return Engine.Components<Collider2D>().Where(c => c.enabled).ToList();
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public class Collision2D
    {
        public Transform transform;
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract Bounds bounds { get; }
    }

    /// <summary>
    /// Its bounds follow the transform's position and scale.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(System.Math.Abs(scale.x * size.x), System.Math.Abs(scale.y * size.y)));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public bool freezeRotation;
        public float gravityScale = 1;
    }

    public class SpringJoint2D : Behaviour
    {
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        public Rigidbody2D connectedBody;
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
    }

    public class WheelJoint2D : Behaviour
    {
        public bool useMotor;
        public JointMotor2D motor;
    }

    public class ConstantForce2D : Behaviour
    {
        public Vector2 force;
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The active camera tagged "MainCamera".
        /// </summary>
        public static Camera main { get { return Engine.Components<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

        /// <summary>
        /// Orthographic: the screen's centre is the camera's x, y, and a pixel is
        /// 2 * orthographicSize / Screen.height world units; z is the camera's z plus the given z.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit, centre.y + (position.y - Screen.height / 2f) * unit, centre.z + position.z);
        }
    }
}

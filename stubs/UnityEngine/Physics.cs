// Stand-in for the game engine's 2D physics, kept plain: a Rigidbody2D turns its object by its
// angular velocity and slows by its angular drag; circle colliders that overlap, one of them a
// trigger, send OnTriggerStay2D to the scripts of both each frame. Not the engine; see README.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float angularVelocity;
        public float angularDrag = 0.05f;
        public bool freezeRotation;

        internal void Turn(float dt)
        {
            if (freezeRotation) { angularVelocity = 0; return; }
            transform.localRotation = transform.localRotation * Quaternion.Euler(0, 0, angularVelocity * dt);
            angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
            if (Math.Abs(angularVelocity) < 0.01f) angularVelocity = 0;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D { }

    public class HingeJoint2D : Component
    {
        public Vector2 connectedAnchor;
    }

    public static class Physics2D
    {
        internal static void Simulate()
        {
            foreach (Rigidbody2D body in EngineHost.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
                body.Turn(Time.deltaTime);
            if (Time.deltaTime <= 0) return;
            Collider2D[] all = EngineHost.AllObjects().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.isActiveAndEnabled).ToArray();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>().Where(m => m.isActiveAndEnabled)) EngineHost.Call(m, "OnTriggerStay2D", b, true);
                    foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>().Where(m => m.isActiveAndEnabled)) EngineHost.Call(m, "OnTriggerStay2D", a, true);
                }
        }
    }
}

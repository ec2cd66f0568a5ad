/*
 * Pauses a 2D rigidbody by saving its velocities and body type in a helper component and switching
 * it to Static; Resume restores them. The helper's enabled flag marks the paused state.
 */
using UnityEngine;
using UnityEngine.Events;

public class Velocity2DTmp : MonoBehaviour
{
        private float _angularVelocity;
        public float AngularVelocity => _angularVelocity;
        private Vector2 _velocity;
        public Vector2 Velocity => _velocity;

        public RigidbodyType2D befBodyType;

        public void Set(Rigidbody2D rigidbody2D)
        {
                _angularVelocity = rigidbody2D.angularVelocity;
                _velocity = rigidbody2D.velocity;
        }
}

public static class Rigidbody2DExtension
{
        public static void Pause(this Rigidbody2D rigidbody2D)
        {
                var velocity2D = rigidbody2D.gameObject.GetComponent<Velocity2DTmp>();
                // Returning when the helper is already enabled means a second Pause does not
                // overwrite the saved values with the zero motion of a static body.
                if (velocity2D == null)
                {
                        velocity2D = rigidbody2D.gameObject.AddComponent<Velocity2DTmp>();
                }
                else if (velocity2D.enabled)
                {
                        return;
                }
                velocity2D.enabled = true;

                // Values are read before the switch to Static, since a static body does not keep
                // its velocity.
                velocity2D.Set(rigidbody2D);
                velocity2D.befBodyType = rigidbody2D.bodyType;
                rigidbody2D.bodyType = RigidbodyType2D.Static;
        }

        public static void Resume(this Rigidbody2D rigidbody2D)
        {
                var velocity2D = rigidbody2D.gameObject.GetComponent<Velocity2DTmp>();
                if (velocity2D == null)
                {
                        return;
                }
                
                // The body type is restored first, because velocity cannot be applied while the
                // body is still Static.
                rigidbody2D.bodyType = velocity2D.befBodyType;
                rigidbody2D.velocity = velocity2D.Velocity;
                rigidbody2D.angularVelocity = velocity2D.AngularVelocity;

                // Disabling the helper marks the body as running again, so the next Pause saves
                // fresh values.
                velocity2D.enabled = false;
        }
}

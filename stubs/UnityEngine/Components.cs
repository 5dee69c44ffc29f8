// Stand-in for the Unity engine (not Unity): the built-in components the scripts call, keeping the
// state they set. No rendering, collision detection or animation clips.
using System.Collections.Generic;

namespace UnityEngine {
    public class Animator : Behaviour {
        public readonly Dictionary<string, bool> parameters = new();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;
        // No clip consumes a trigger here, so it stays set.
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioSource : Behaviour {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class CapsuleCollider2D : Collider2D { }

    // A simulated body moves its transform by velocity each frame.
    public class Rigidbody2D : Component {
        public bool simulated = true;
        public Vector2 velocity;
    }

    public static class Physics2D {
        private static readonly HashSet<(Collider2D, Collider2D)> ignored = new();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true) {
            foreach (var pair in new[] { (collider1, collider2), (collider2, collider1) })
                if (ignore) ignored.Add(pair); else ignored.Remove(pair);
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Contains((collider1, collider2));
    }

    public class SpriteRenderer : Component {
        public Bounds bounds;
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

// Stand-in for the Unity engine (not Unity itself): the physics, rendering, animation and audio
// components that the game's scripts call. Nothing is simulated, drawn or heard: each keeps its
// state, and what a player would see or hear goes to UnityStandIn.Host.Reported.
using UnityStandIn;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    /// <summary>Keeps velocity and body type; no gravity or motion is simulated.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public RigidbodyType2D bodyType { get; set; }

        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }
    }

    /// <summary>Contacts come from the host (Host.Touch), not from shapes.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class PolygonCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
    }

    public class HingeJoint2D : Behaviour
    {
        public JointMotor2D motor { get; set; }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>Remembers the last state played, while active and enabled; states and triggers are reported.</summary>
    public class Animator : Behaviour
    {
        public string LastState { get; private set; }

        public void Play(string stateName)
        {
            if (!isActiveAndEnabled) return;
            LastState = stateName;
            Host.Report("anim " + name + " " + stateName);
        }

        public void SetTrigger(string triggerName)
        {
            if (!isActiveAndEnabled) return;
            Host.Report("trigger " + name + " " + triggerName);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }

        public void Play()
        {
            if (!isActiveAndEnabled) return;
            Host.Report("audio " + name + (mute ? " (muted)" : ""));
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!isActiveAndEnabled) return;
            Host.Report("audio " + name + " " + clip?.name + (mute ? " (muted)" : ""));
        }

        public void Pause() { }

        public void Stop() { }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Host.AllObjects())
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    /// <summary>A blank clip: only its length.</summary>
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Sprite : Object { }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class AudioClip : Object { }
}

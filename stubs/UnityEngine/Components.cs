// Stand-in for Unity (not Unity's code): the built-in components the game's scripts use, each doing
// its plain work. Unity cannot run here; see README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;

        /// <summary>
        /// Here Play only logs the object's name and ignores pitch and volume; Unity's AudioSource
        /// plays its clip.
        /// </summary>
        public void Play() => Debug.Effect("sound", gameObject.name);
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class Light : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // Faces the point within half its field of view.
        internal bool Sees(Vector3 point)
        {
            var direction = point - transform.position;
            if (direction.magnitude < 1e-5f)
                return true;
            double cosine = Vector3.Dot(transform.forward, direction) / direction.magnitude;
            return Math.Acos(Math.Clamp(cosine, -1, 1)) * 180 / Math.PI <= fieldOfView / 2;
        }
    }

    public class Renderer : Component
    {
        public bool isVisible { get; internal set; }
    }

    // Colliders are spheres of a radius around their object.
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        // The floor is at y = 0.
        public void Move(Vector3 motion)
        {
            var position = transform.position + motion;
            // Here only the floor at y = 0 stops the motion; Unity's Move also collides with the
            // scene's colliders.
            position.y = Math.Max(position.y, 0);
            transform.position = position;
            isGrounded = position.y <= 0;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer
    {
        /// <summary>
        /// Returns true for any name here, where Unity returns false for a parameter that is not
        /// exposed.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            Debug.Effect("mixer", name + " = " + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return true;
        }
    }
}

namespace UnityEngine.AI
{
    // Walks in a straight line to its destination.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath() => hasPath = false;

        internal void Step()
        {
            if (!enabled || !hasPath)
                return;
            var way = destination - transform.position;
            float step = speed * Time.deltaTime;
            hasPath = way.magnitude > step;
            transform.position = hasPath ? transform.position + way * (step / way.magnitude) : destination;
        }
    }
}

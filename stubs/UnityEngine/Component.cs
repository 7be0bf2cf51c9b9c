// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour, coroutines): the parts of a
// scene object that the game's scripts are; their Awake, OnEnable, Start, Update and LateUpdate
// are found by reflection and called by the frame loop in World.cs, as Unity does.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        internal bool IsLive
        {
            get { return !IsDestroyed && gameObject.IsLive; }
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Here enabled is a plain field, so setting it calls no OnEnable or OnDisable in this
        /// stub, unlike Unity, whose enabled property calls them.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!IsLive || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because " + name + " is inactive");
                return null;
            }

            var coroutine = new Coroutine {Owner = this, Routine = routine};
            World.Coroutines.Add(coroutine);
            World.Step(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            World.Coroutines.RemoveAll(c => c.Owner == (object) this);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1f);
        }

        public void CancelInvoke(string methodName)
        {
            World.Invokes.RemoveAll(i => i.Owner == (object) this && i.Method.Name == methodName);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            var method = World.FindMethod(GetType(), methodName, 0);
            World.Invokes.Add(new World.Invocation {Owner = this, Method = method, At = Time.time + time, Rate = repeatRate});
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal int ResumeFrame;
        internal float ResumeTime;
        internal bool Done;
    }
}

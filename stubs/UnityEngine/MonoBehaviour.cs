// Stand-in of the Unity engine's scripts, timers and frames; Engine.Frame and Engine.Reset are the
// stand-in's own calls, with which a test or the example plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.Schedule(time, 0, () => Message(methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(time, repeatRate, () => Message(methodName));

        // Runs to the first yield now; a WaitForSeconds resumes it that much later, anything else on the next frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.Schedule((routine.Current as WaitForSeconds)?.seconds ?? 0, 0, () => StartCoroutine(routine));
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Engine
    {
        class Timer { public float due, rate; public Action run; }
        static readonly List<Timer> timers = new List<Timer>();

        internal static void Schedule(float delay, float rate, Action run) => timers.Add(new Timer { due = Time.time + delay, rate = rate, run = run });

        // Plays one frame of the given seconds: Start where due, Update on active behaviours, then due timers.
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            var live = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Message("Start");
            }
            foreach (var b in live) b.Message("Update");
            Time.time += seconds;
            foreach (var t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                if (t.rate > 0) t.due += t.rate;
                else timers.Remove(t);
                t.run();
            }
        }

        // An empty scene, no timers, empty PlayerPrefs, time 0 and a silent activity.
        public static void Reset()
        {
            GameObject.scene.Clear();
            timers.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Activity.Calls.Clear();
            Activity.Toasts.Clear();
            Activity.Statics.Clear();
        }
    }
}

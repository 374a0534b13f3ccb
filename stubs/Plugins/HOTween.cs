// Stand-in for HOTween 1.x: tweens named fields/properties (float, int, Vector2/3, Color, Euler via PlugQuaternion) by reflection each frame on the simulated clock.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween {
	public enum EaseType { Linear, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseInCubic, EaseOutCubic, EaseOutBack, EaseOutBounce, EaseInOutBounce }
	public enum LoopType { Restart, Yoyo }
	public enum UpdateType { Update, TimeScaleIndependentUpdate }
	public enum CallbackType { OnStepComplete, OnComplete }

	public class TweenEvent {
		public object[] parms;
	}

	public static class HOTween {
		public static EaseType defEaseType = EaseType.EaseOutQuad;
		public static UpdateType defUpdateType = UpdateType.Update;
		static readonly List<Tweener> tweens = new List<Tweener>();
		static HOTweenComponent driver;

		// The driver lives in the world; when the world is emptied (EngineHost.Reset) a new one starts with no tweens.
		public static Tweener To(object target, float duration, TweenParms parms) {
			if (driver == null) {
				tweens.Clear();
				GameObject go = new GameObject("HOTween");
				UnityEngine.Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<HOTweenComponent>();
			}
			Tweener t = new Tweener(target, duration, parms);
			tweens.Add(t);
			return t;
		}
		internal static void Update(float dt) { foreach (Tweener t in tweens.ToArray()) t.Update(dt); }
		public static void Kill(Tweener t) { t.killed = true; tweens.Remove(t); }
		public static void Complete(Tweener t) { t.Complete(); }
	}

	public class TweenParms {
		internal class PropData { public string name; public object value; public bool relative; }
		internal List<PropData> props = new List<PropData>();
		internal EaseType? ease;
		internal float delay;
		public TweenParms Prop(string name, object endVal) { return Prop(name, endVal, false); }
		public TweenParms Prop(string name, object endVal, bool isRelative) { props.Add(new PropData { name = name, value = endVal, relative = isRelative }); return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		/// <summary>
		/// The update type is ignored, so every tween advances on Time.deltaTime, while HOTween
		/// runs TimeScaleIndependentUpdate tweens on real time whatever Time.timeScale holds.
		/// </summary>
		public TweenParms UpdateType(UpdateType updateType) { return this; }
	}

	public class Tweener {
		public bool enabled = true;
		public float timeScale = 1;
		public int loops = 1;
		public LoopType loopType;
		public bool autoKillOnComplete = true;
		public bool isComplete { get; private set; }
		internal bool killed;
		const float Epsilon = 0.0001f; // float clock sums land a hair short of whole steps
		readonly object target;
		readonly float duration, delay;
		readonly EaseType ease;
		readonly List<TweenParms.PropData> props;
		float[][] from, to;
		float delayLeft, elapsed;
		int doneLoops, generation;
		bool paused;
		TweenDelegate.TweenCallback onStepComplete, onComplete;

		internal Tweener(object target, float duration, TweenParms p) {
			this.target = target; this.duration = duration; props = p.props;
			ease = p.ease ?? HOTween.defEaseType;
			delay = delayLeft = p.delay;
		}
		public void Play() { paused = false; }
		public void Rewind() {
			if (killed) return;
			if (from != null) Apply(0);
			elapsed = 0; doneLoops = 0; delayLeft = delay; isComplete = false; paused = true; generation++;
		}
		public void ApplyCallback(CallbackType type, TweenDelegate.TweenCallback callback) {
			if (type == CallbackType.OnStepComplete) onStepComplete = callback; else onComplete = callback;
		}

		internal void Update(float dt) {
			if (killed || !enabled || paused || isComplete) return;
			if (target is UnityEngine.Object && (UnityEngine.Object)target == null) { HOTween.Kill(this); return; }
			dt *= timeScale;
			if (delayLeft > 0) { delayLeft -= dt; if (delayLeft > Epsilon) return; dt = Math.Max(0, -delayLeft); delayLeft = 0; }
			Startup();
			elapsed += dt;
			while (elapsed + Epsilon >= duration) {
				elapsed = Math.Max(0, elapsed - duration);
				doneLoops++;
				bool last = loops >= 0 && doneLoops >= loops;
				Apply(loopType == LoopType.Yoyo && doneLoops % 2 == 0 ? 0 : 1);
				if (last) isComplete = true;
				if (!StepDone(last) || last || duration <= 0) return;
			}
			float p = elapsed / duration;
			Apply(loopType == LoopType.Yoyo && doneLoops % 2 == 1 ? 1 - p : p);
		}
		internal void Complete() {
			if (killed || isComplete || loops < 0) return;
			Startup();
			delayLeft = 0; doneLoops = loops;
			Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
			isComplete = true;
			StepDone(true);
		}
		// Fires the step callback (and the completion when last); false when a callback rewound or killed this tween.
		bool StepDone(bool last) {
			int g = generation;
			if (onStepComplete != null) onStepComplete();
			if (g != generation || killed) return false;
			if (!last) return true;
			if (onComplete != null) onComplete();
			if (autoKillOnComplete) HOTween.Kill(this);
			return true;
		}

		void Startup() {
			if (from != null) return;
			from = new float[props.Count][]; to = new float[props.Count][];
			for (int i = 0; i < props.Count; i++) {
				from[i] = ToFloats(Get(props[i].name));
				PlugQuaternion plug = props[i].value as PlugQuaternion;
				bool relative = plug != null ? plug.relative : props[i].relative;
				to[i] = ToFloats(plug != null ? plug.endVal : props[i].value);
				if (relative) for (int k = 0; k < to[i].Length; k++) to[i][k] += from[i][k];
			}
		}
		void Apply(float position) {
			float t = EaseCurve(position);
			for (int i = 0; i < props.Count; i++) {
				float[] v = new float[from[i].Length];
				for (int k = 0; k < v.Length; k++) v[k] = from[i][k] + (to[i][k] - from[i][k]) * t;
				Set(props[i].name, v);
			}
		}
		float EaseCurve(float t) {
			switch (ease) {
				case EaseType.EaseInQuad: return Quad.EaseIn(t);
				case EaseType.EaseOutQuad: return Quad.EaseOut(t);
				case EaseType.EaseInOutQuad: return Quad.EaseInOut(t);
				case EaseType.EaseInCubic: return Cubic.EaseIn(t);
				case EaseType.EaseOutCubic: return Cubic.EaseOut(t);
				case EaseType.EaseOutBack: return Back.EaseOut(t);
				case EaseType.EaseOutBounce: return Bounce.EaseOut(t);
				case EaseType.EaseInOutBounce: return Bounce.EaseInOut(t);
				default: return t;
			}
		}

		const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance;
		object Get(string name) {
			PropertyInfo p = target.GetType().GetProperty(name, Flags);
			return p != null ? p.GetValue(target, null) : target.GetType().GetField(name, Flags).GetValue(target);
		}
		void Set(string name, float[] v) {
			PropertyInfo p = target.GetType().GetProperty(name, Flags);
			FieldInfo f = p == null ? target.GetType().GetField(name, Flags) : null;
			Type type = p != null ? p.PropertyType : f.FieldType;
			object value;
			if (type == typeof(int)) value = (int)Math.Round(v[0]);
			else if (type == typeof(Vector2)) value = new Vector2(v[0], v[1]);
			else if (type == typeof(Vector3)) value = new Vector3(v[0], v[1], v[2]);
			else if (type == typeof(Color)) value = new Color(v[0], v[1], v[2], v[3]);
			else if (type == typeof(Quaternion)) value = Quaternion.Euler(v[0], v[1], v[2]);
			else value = v[0];
			if (p != null) p.SetValue(target, value, null); else f.SetValue(target, value);
		}
		static float[] ToFloats(object o) {
			if (o is Vector2) { Vector2 a = (Vector2)o; return new[] { a.x, a.y }; }
			if (o is Vector3) { Vector3 a = (Vector3)o; return new[] { a.x, a.y, a.z }; }
			if (o is Color) { Color c = (Color)o; return new[] { c.r, c.g, c.b, c.a }; }
			if (o is Quaternion) return ToFloats(((Quaternion)o).eulerAngles);
			return new[] { Convert.ToSingle(o) };
		}
	}
}

namespace Holoville.HOTween.Core {
	public class TweenDelegate {
		public delegate void TweenCallback();
	}
	public class HOTweenComponent : MonoBehaviour {
		void Update() { HOTween.Update(Time.deltaTime); }
	}
}

namespace Holoville.HOTween.Core.Easing {
	public static class Quad {
		public static float EaseIn(float t) { return t * t; }
		public static float EaseOut(float t) { return t * (2 - t); }
		public static float EaseInOut(float t) { return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t; }
	}
	public static class Cubic {
		public static float EaseIn(float t) { return t * t * t; }
		public static float EaseOut(float t) { t -= 1; return t * t * t + 1; }
	}
	public static class Back {
		public static float EaseOut(float t) { const float s = 1.70158f; t -= 1; return t * t * ((s + 1) * t + s) + 1; }
	}
	public static class Bounce {
		public static float EaseOut(float t) {
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
		}
		public static float EaseInOut(float t) { return t < 0.5f ? (1 - EaseOut(1 - 2 * t)) * 0.5f : EaseOut(2 * t - 1) * 0.5f + 0.5f; }
	}
}

namespace Holoville.HOTween.Plugins.Core {
	public abstract class ABSTweenPlugin {
		internal object endVal;
		internal bool relative;
	}
}

namespace Holoville.HOTween.Plugins {
	// Tweens a Quaternion member through Euler angles.
	public class PlugQuaternion : Holoville.HOTween.Plugins.Core.ABSTweenPlugin {
		public PlugQuaternion(Vector3 endVal, bool isRelative) { this.endVal = endVal; relative = isRelative; }
	}
}

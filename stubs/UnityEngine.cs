// Stand-in for the Unity engine (UnityEngine): only the members that the scripts and the start
// call. No renderer: objects, components and their lifecycle in Unity's order, run by EngineDriver.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool mDestroyed;

		internal virtual bool dead { get { return mDestroyed; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object _a, Object _b) {
			bool _aNull = ReferenceEquals(_a, null) || _a.dead;
			bool _bNull = ReferenceEquals(_b, null) || _b.dead;
			if (_aNull || _bNull) return _aNull && _bNull;
			return ReferenceEquals(_a, _b);
		}

		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }

		public static Object FindObjectOfType(Type _type) {
			foreach (GameObject _go in EngineDriver.sObjects) {
				if (_go.activeInHierarchy == false) continue;
				foreach (Component _c in _go.mComponents)
					if (_type.IsInstanceOfType(_c)) return _c;
			}
			return null;
		}

		/// <summary>
		/// Copies a GameObject with its components and children; references inside the copy point
		/// at the copy. The copy has no parent.
		/// </summary>
		public static Object Instantiate(Object _original) {
			Dictionary<object, object> _map = new Dictionary<object, object>();
			// Only a GameObject can be copied here, unlike Unity, which also clones from a single
			// component and returns the copy's component.
			GameObject _src = (GameObject)_original;
			GameObject _copy = cloneTree(_src, _map);
			_copy.name += "(Clone)";
			foreach (KeyValuePair<object, object> _pair in _map) {
				if (_pair.Key is Transform || !(_pair.Key is Component)) continue;
				for (Type _t = _pair.Key.GetType(); _t != typeof(MonoBehaviour) && _t != typeof(Component); _t = _t.BaseType) {
					// Every instance field is copied, private ones included, whereas Unity copies
					// only serialized fields and leaves the rest at their defaults.
					foreach (FieldInfo _f in _t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object _value = _f.GetValue(_pair.Key);
						object _mapped;
						if (_value != null && _map.TryGetValue(_value, out _mapped)) _value = _mapped;
						_f.SetValue(_pair.Value, _value);
					}
				}
			}
			_copy.SetActive(_src.activeSelf);
			return _copy;
		}

		static GameObject cloneTree(GameObject _src, Dictionary<object, object> _map) {
			GameObject _go = new GameObject(_src.name);
			_go.SetActive(false);
			_go.tag = _src.tag;
			_go.transform.localPosition = _src.transform.localPosition;
			_map[_src] = _go;
			_map[_src.transform] = _go.transform;
			foreach (Component _c in _src.mComponents) {
				if (_c is Transform) continue;
				Component _copy = (Component)Activator.CreateInstance(_c.GetType());
				_go.attach(_copy);
				_map[_c] = _copy;
			}
			foreach (Transform _child in _src.transform.mChildren) {
				GameObject _childCopy = cloneTree(_child.gameObject, _map);
				_childCopy.transform.parent = _go.transform;
				_childCopy.SetActive(_child.gameObject.activeSelf);
			}
			return _go;
		}

		/// <summary>
		/// Runs OnDisable and OnDestroy at once, children included.
		/// </summary>
		public static void Destroy(Object _object) {
			GameObject _go = _object as GameObject;
			// A component given here fails, as only GameObjects are handled, unlike Unity, which
			// can destroy a single component.
			_go.SetActive(false);
			EngineDriver.kill(_go);
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mActive;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string _name) {
			name = _name;
			transform = new Transform();
			attach(transform);
			EngineDriver.sObjects.Add(this);
			EngineDriver.refresh(this);
		}

		internal void attach(Component _c) {
			_c.gameObject = this;
			mComponents.Add(_c);
		}

		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy { get { return mActive; } }

		public void SetActive(bool _value) {
			mActiveSelf = _value;
			EngineDriver.refresh(this);
		}

		/// <summary>
		/// On an active object Awake and OnEnable run at once; else at its first activation.
		/// </summary>
		public T AddComponent<T>() where T : Component {
			T _c = Activator.CreateInstance<T>();
			attach(_c);
			if (mActive && _c is MonoBehaviour) EngineDriver.wake((MonoBehaviour)(object)_c);
			return _c;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component _c in mComponents)
				if (_c is T) return _c as T;
			return null;
		}

		/// <summary>
		/// Calls the named method, public or private, on each component that has it.
		/// </summary>
		public void SendMessage(string _method, object _value = null) {
			bool _received = false;
			foreach (Component _c in mComponents.ToArray())
				_received |= EngineDriver.call(_c, _method, _value);
			// A missing receiver is only a warning here; Unity's default option reports it as an
			// error.
			if (_received == false)
				Debug.LogWarning("SendMessage " + _method + " has no receiver on " + name);
		}

		/// <summary>
		/// The first segment names any active object; each next one names an active child.
		/// </summary>
		public static GameObject Find(string _path) {
			string[] _names = _path.Split('/');
			foreach (GameObject _go in EngineDriver.sObjects) {
				if (_go.activeInHierarchy == false || _go.name != _names[0]) continue;
				GameObject _found = _go;
				for (int i = 1; i < _names.Length && _found != null; i++) {
					GameObject _parent = _found;
					_found = null;
					foreach (Transform _child in _parent.transform.mChildren)
						if (_child.gameObject.activeInHierarchy && _child.gameObject.name == _names[i]) {
							_found = _child.gameObject;
							break;
						}
				}
				if (_found != null) return _found;
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool dead { get { return ReferenceEquals(gameObject, null) || gameObject.mDestroyed; } }

		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		public Transform parent {
			get { return mParent; }
			// The local position is kept, unlike Unity's parent setter, which keeps the world
			// position and changes the local one.
			set {
				if (!ReferenceEquals(mParent, null)) mParent.mChildren.Remove(this);
				mParent = value;
				if (!ReferenceEquals(value, null)) value.mChildren.Add(this);
				EngineDriver.refresh(gameObject);
			}
		}

		public Vector3 position {
			// Rotation and scale play no part here, unlike Unity, which applies them.
			get { return ReferenceEquals(mParent, null) ? localPosition : mParent.position + localPosition; }
		}
	}

	public class MonoBehaviour : Component {
		internal bool mAwake;
		internal bool mStarted;

		public static void print(object _message) { Debug.Log(_message); }

		public void Invoke(string _method, float _delay) {
			EngineDriver.sInvokes.Add((EngineDriver.sTime + _delay, this, _method));
		}
	}

	/// <summary>
	/// An orthographic camera: rect is the viewport in screen fractions.
	/// </summary>
	public class Camera : Component {
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				foreach (GameObject _go in EngineDriver.sObjects)
					if (_go.activeInHierarchy && _go.tag == "MainCamera" && _go.GetComponent<Camera>() != null)
						return _go.GetComponent<Camera>();
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 _position) {
			float _width = rect.width * Screen.width;
			float _height = rect.height * Screen.height;
			Vector3 _d = _position - transform.position;
			return new Vector3(rect.x * Screen.width + (0.5f + _d.x * _height / (2f * orthographicSize * _width)) * _width,
				rect.y * Screen.height + (0.5f + _d.y / (2f * orthographicSize)) * _height, _position.z);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float _x, float _y) { x = _x; y = _y; }
		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0f); }
		public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float _x, float _y, float _z = 0f) { x = _x; y = _y; z = _z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator *(Vector3 _a, float _f) { return new Vector3(_a.x * _f, _a.y * _f, _a.z * _f); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color operator /(Color _c, float _f) { return new Color(_c.r / _f, _c.g / _f, _c.b / _f, _c.a / _f); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }
		public static bool operator ==(Rect _a, Rect _b) { return _a.x == _b.x && _a.y == _b.y && _a.width == _b.width && _a.height == _b.height; }
		public static bool operator !=(Rect _a, Rect _b) { return !(_a == _b); }
		public override string ToString() { return string.Format("(x:{0:F3}, y:{1:F3}, width:{2:F3}, height:{3:F3})", x, y, width, height); }
	}

	public static class Screen {
		/// <summary>
		/// The screen is fixed at 1280x720, whereas Unity reports the real screen size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Time {
		public static int frameCount;
		/// <summary>
		/// Every frame lasts exactly 1/60 s here, whereas Unity measures the real frame time.
		/// </summary>
		public static float deltaTime = 1f / 60f;
	}

	public static class Debug {
		public static void Log(object _message) { Console.Error.WriteLine(_message); }
		public static void LogWarning(object _message) { Console.Error.WriteLine("Warning: " + _message); }
	}

	public class TextAsset : Object {
		public byte[] bytes;
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	/// <summary>
	/// Reads Resources/PATH.* beside the program.
	/// </summary>
	public static class Resources {
		public static Object Load(string _path, Type _type) {
			// Files come from disk beside the program, and the first match of any extension
			// becomes a TextAsset whatever type is asked for; Unity loads built resources of the
			// requested type.
			string _dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(_path));
			if (Directory.Exists(_dir))
				foreach (string _file in Directory.GetFiles(_dir, Path.GetFileName(_path) + ".*"))
					return new TextAsset { name = _path, bytes = File.ReadAllBytes(_file) };
			return null;
		}
	}

	public static class Application {
		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadLevel(int _level) { EngineDriver.sPendingLevel = _level; }
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode _key) { return _key == KeyCode.Escape && EngineDriver.sEscape; }
	}

	public static class Random {
		static System.Random sRandom = new System.Random();
		public static int Range(int _min, int _max) { return sRandom.Next(_min, _max); }
	}

	/// <summary>
	/// These attributes do nothing here, whereas Unity's RequireComponent adds the required
	/// component.
	/// </summary>
	public class RequireComponent : Attribute { public RequireComponent(Type _type) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string _menu) { } }
	public class ExecuteInEditMode : Attribute { }

	/// <summary>
	/// The start's handle on the engine, which the real engine does not have: register a scene
	/// builder for a level, run frames, hold Escape for one frame, end.
	/// </summary>
	public static class EngineDriver {
		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static List<(double time, MonoBehaviour target, string method)> sInvokes = new List<(double, MonoBehaviour, string)>();
		internal static double sTime;
		internal static int sPendingLevel = -1;
		internal static bool sEscape;
		static bool sLoading;
		static bool sUnloading;
		static Dictionary<int, Action> sLevels = new Dictionary<int, Action>();
		static Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		public static void RegisterLevel(int _level, Action _builder) { sLevels[_level] = _builder; }

		public static IEnumerable<GameObject> Objects { get { return sObjects.ToArray(); } }

		/// <summary>
		/// Escape is down during the next frame only.
		/// </summary>
		public static void HoldEscape() { sEscape = true; }

		public static void RunFrames(int _count) {
			for (int i = 0; i < _count; i++) {
				loadPending();
				Time.frameCount++;
				sTime += Time.deltaTime;
				List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
				foreach (GameObject _go in sObjects.ToArray())
					if (_go.activeInHierarchy)
						foreach (Component _c in _go.mComponents.ToArray())
							if (_c is MonoBehaviour) _behaviours.Add((MonoBehaviour)_c);
				foreach (MonoBehaviour _mb in _behaviours) {
					if (_mb.gameObject.activeInHierarchy == false) continue;
					if (_mb.mStarted == false) {
						_mb.mStarted = true;
						call(_mb, "Start", null);
					}
					call(_mb, "Update", null);
				}
				foreach (MonoBehaviour _mb in _behaviours)
					if (_mb.gameObject.activeInHierarchy) call(_mb, "LateUpdate", null);
				foreach (var _invoke in sInvokes.ToArray()) {
					// A call runs on the first frame after its time.
					if (_invoke.time + 1e-6 >= sTime) continue;
					sInvokes.Remove(_invoke);
					if (_invoke.target.gameObject.mDestroyed == false) call(_invoke.target, _invoke.method, null);
				}
				sEscape = false;
			}
			loadPending();
		}

		/// <summary>
		/// Disables every object, then destroys them all.
		/// </summary>
		public static void Quit() {
			GameObject[] _roots = sObjects.FindAll(_go => ReferenceEquals(_go.transform.parent, null)).ToArray();
			sUnloading = true;
			foreach (GameObject _go in _roots) refresh(_go);
			sUnloading = false;
			foreach (GameObject _go in _roots) kill(_go);
			sObjects.Clear();
			sInvokes.Clear();
		}

		static void loadPending() {
			if (sPendingLevel < 0) return;
			int _level = sPendingLevel;
			sPendingLevel = -1;
			Quit();
			sLoading = true;
			sLevels[_level]();
			sLoading = false;
			foreach (GameObject _go in sObjects.ToArray())
				if (ReferenceEquals(_go.transform.parent, null)) refresh(_go);
		}

		internal static void refresh(GameObject _go) {
			if (sLoading) return;
			bool _active = sUnloading == false && _go.mActiveSelf && _go.mDestroyed == false
				&& (ReferenceEquals(_go.transform.parent, null) || _go.transform.parent.gameObject.mActive);
			if (_active == _go.mActive) return;
			_go.mActive = _active;
			foreach (Component _c in _go.mComponents.ToArray()) {
				if (_c is MonoBehaviour == false) continue;
				if (_active) wake((MonoBehaviour)_c);
				else call(_c, "OnDisable", null);
			}
			foreach (Transform _child in _go.transform.mChildren.ToArray()) refresh(_child.gameObject);
		}

		internal static void wake(MonoBehaviour _mb) {
			if (_mb.mAwake == false) {
				_mb.mAwake = true;
				call(_mb, "Awake", null);
			}
			call(_mb, "OnEnable", null);
		}

		internal static void kill(GameObject _go) {
			foreach (Transform _child in _go.transform.mChildren.ToArray()) kill(_child.gameObject);
			foreach (Component _c in _go.mComponents)
				if (_c is MonoBehaviour && ((MonoBehaviour)_c).mAwake) call(_c, "OnDestroy", null);
			_go.mDestroyed = true;
			if (!ReferenceEquals(_go.transform.mParent, null)) _go.transform.mParent.mChildren.Remove(_go.transform);
			sObjects.Remove(_go);
		}

		/// <summary>
		/// Calls a method of the component's class or its bases, with the value where it takes one.
		/// </summary>
		internal static bool call(Component _c, string _name, object _value) {
			Type _type = _c.GetType();
			string _key = _type.FullName + ":" + _name;
			MethodInfo _method;
			if (sMethods.TryGetValue(_key, out _method) == false) {
				for (Type _t = _type; _method == null && _t != typeof(Component); _t = _t.BaseType)
					foreach (MethodInfo _m in _t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (_m.Name == _name && _m.GetParameters().Length <= 1) _method = _m;
				sMethods[_key] = _method;
			}
			if (_method == null) return false;
			object[] _args = _method.GetParameters().Length == 0 ? null : new object[] { _value };
			_method.Invoke(_c, BindingFlags.DoNotWrapExceptions, null, _args, null);
			return true;
		}
	}
}

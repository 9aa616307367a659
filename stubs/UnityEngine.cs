// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which is not rebuilt here: only
// the types and members that src/ calls, plus the engine's part in running them. It calls Awake,
// Start and Update by name, steps frames of fixed game time (Time.Step), makes Instantiate's
// copies, keeps the scene that GameObject.Find searches, serves Resources (prefabs from
// Prefabs.cs, blank AudioClips) and keeps PlayerPrefs in a plain file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies a GameObject with its components and children; a field of the copy that
		/// pointed into the original points into the copy. The copy enters the scene, then
		/// Awake runs on each of its MonoBehaviours.
		/// </summary>
		static public Object Instantiate(Object original){
			Dictionary<Object,Object> map=new Dictionary<Object,Object>();
			GameObject copy=((GameObject)original).Copy(map);
			foreach(Object o in map.Values)o.Remap(map);
			copy.name=original.name+"(Clone)";
			copy.transform.parent=null;
			copy.Join();
			return copy;
		}

		static public void Destroy(Object obj){
			((GameObject)obj).Leave();
		}

		internal Object Clone(){
			return (Object)MemberwiseClone();
		}

		void Remap(Dictionary<Object,Object> map){
			for(Type t=GetType();t!=typeof(object);t=t.BaseType){
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly)){
					object v=f.GetValue(this);
					if(v is Array a){
						Array b=(Array)a.Clone();
						for(int i=0;i<b.Length;i++)b.SetValue(Mapped(map,b.GetValue(i)),i);
						f.SetValue(this,b);
					}else if(v is IList l){
						IList n=(IList)Activator.CreateInstance(v.GetType());
						foreach(object e in l)n.Add(Mapped(map,e));
						f.SetValue(this,n);
					}else f.SetValue(this,Mapped(map,v));
				}
			}
		}

		static object Mapped(Dictionary<Object,Object> map,object v){
			return v is Object o && map.ContainsKey(o) ? map[o] : v;
		}
	}

	public class GameObject : Object {
		/// <summary>Every object of the scene, children included.</summary>
		static public List<GameObject> Scene=new List<GameObject>();
		/// <summary>Set while Resources builds a prefab: new objects then stay out of the scene.</summary>
		static public bool Loading;
		public Transform transform;
		public bool activeSelf=true;
		public bool inScene;
		internal List<Component> components=new List<Component>();

		public GameObject(string name){
			this.name=name;
			transform=AddComponent<Transform>();
			if(!Loading)Join();
		}

		public bool activeInHierarchy{
			get{ return activeSelf && (transform.parent==null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value){
			activeSelf=value;
		}

		public T AddComponent<T>() where T : Component, new(){
			T c=new T();
			c.gameObject=this;
			components.Add(c);
			if(inScene)Call(c,"Awake");
			return c;
		}

		public Component GetComponent(string type){
			return components.Find(c=>c.GetType().Name==type);
		}

		public Component GetComponent(Type type){
			return components.Find(c=>type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component{
			return (T)GetComponent(typeof(T));
		}

		static public GameObject Find(string name){
			return Scene.Find(g=>g.name==name && g.activeInHierarchy);
		}

		internal GameObject Copy(Dictionary<Object,Object> map){
			GameObject g=(GameObject)Clone();
			map[this]=g;
			foreach(Component c in components)map[c]=c.Clone();
			foreach(Transform t in transform.children)t.gameObject.Copy(map);
			return g;
		}

		internal List<GameObject> Tree(){
			List<GameObject> all=new List<GameObject>{this};
			foreach(Transform t in transform.children)all.AddRange(t.gameObject.Tree());
			return all;
		}

		internal void Join(){
			List<GameObject> all=Tree();
			foreach(GameObject g in all){
				g.inScene=true;
				Scene.Add(g);
			}
			foreach(GameObject g in all)foreach(Component c in g.components.ToArray())Call(c,"Awake");
		}

		internal void Leave(){
			transform.SetParent(null);
			foreach(GameObject g in Tree()){
				g.inScene=false;
				Scene.Remove(g);
			}
		}

		static internal void Call(Component c,string method){
			MethodInfo m=c.GetType().GetMethod(method,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic,null,Type.EmptyTypes,null);
			if(c is MonoBehaviour && m!=null)m.Invoke(c,BindingFlags.DoNotWrapExceptions,null,null,null);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class Behaviour : Component {
		public bool enabled=true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Transform parent;
		internal List<Transform> children=new List<Transform>();

		public void SetParent(Transform p){
			if(parent!=null)parent.children.Remove(this);
			parent=p;
			if(p!=null)p.children.Add(this);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x,float y,float z){
			this.x=x;
			this.y=y;
			this.z=z;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r,float g,float b,float a){
			this.r=r;
			this.g=g;
			this.b=b;
			this.a=a;
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public enum AudioRolloffMode { Linear }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume=1;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying;

		public void Play(){
			isPlaying=true;
		}

		public void Stop(){
			isPlaying=false;
		}
	}

	public class Resources {
		static public Object Load(string path){
			if(path.StartsWith("Audio/"))return new AudioClip{name=path.Substring(6)};
			return Prefabs.Build(path);
		}

		static public Object Load(string path,Type type){
			return Load(path);
		}
	}

	public class Random {
		static System.Random rnd=new System.Random();

		/// <summary>The upper bound is excluded.</summary>
		static public int Range(int min,int max){
			return rnd.Next(min,max);
		}
	}

	public class Time {
		static public float time;
		static public float deltaTime=1f/60;

		/// <summary>
		/// One frame of 1/60 s of game time: Start once, then Update, on each enabled
		/// MonoBehaviour of each active object; an object made during the frame joins the next.
		/// </summary>
		static public void Step(){
			time+=deltaTime;
			List<MonoBehaviour> live=new List<MonoBehaviour>();
			foreach(GameObject g in GameObject.Scene.ToArray())
				if(g.activeInHierarchy)foreach(Component c in g.components.ToArray())
					if(c is MonoBehaviour m && m.enabled)live.Add(m);
			foreach(MonoBehaviour m in live)if(!m.started){
				m.started=true;
				GameObject.Call(m,"Start");
			}
			foreach(MonoBehaviour m in live)if(m.gameObject.inScene)GameObject.Call(m,"Update");
		}
	}

	public class Debug {
		static public void Log(object message){
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>Keeps ints in a plain file, one "key=value" a line, read back on the next run.</summary>
	public class PlayerPrefs {
		static public string FilePath=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData,Environment.SpecialFolderOption.DoNotVerify),"MaLi","PlayerPrefs.txt");
		static string loaded;
		static Dictionary<string,int> prefs;

		static Dictionary<string,int> Prefs(){
			if(loaded!=FilePath){
				loaded=FilePath;
				prefs=new Dictionary<string,int>();
				if(File.Exists(FilePath))foreach(string[] kv in File.ReadAllLines(FilePath).Select(l=>l.Split('=')))prefs[kv[0]]=int.Parse(kv[1]);
			}
			return prefs;
		}

		static public bool HasKey(string key){
			return Prefs().ContainsKey(key);
		}

		static public int GetInt(string key){
			return Prefs().GetValueOrDefault(key);
		}

		static public void SetInt(string key,int value){
			Prefs()[key]=value;
		}

		static public void Save(){
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath,Prefs().Select(kv=>kv.Key+"="+kv.Value));
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
		public Color color=new Color(1,1,1,1);
	}

	public class Text : Behaviour {
		public string text="";
	}

	public class Button : Behaviour {
		public Image image;
	}
}

// Stand-in for the UnityScript runtime (no registry serves it): only the members that src/ calls.
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array {
		List<object> items=new List<object>();

		public int length{
			get{ return items.Count; }
			set{ items.RemoveRange(value,items.Count-value); }
		}

		public void Add(object value){
			items.Add(value);
		}

		public object this[int index]{
			get{ return items[index]; }
		}
	}
}

// Stand-in for the UnityScript and Boo runtimes (no registry serves them): only the members that
// src/ calls.
using System;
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

namespace Boo.Lang.Runtime {
	public class RuntimeServices {
		static public int UnboxInt32(object value){
			return Convert.ToInt32(value);
		}

		static public object Coerce(object value,Type toType){
			return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value,toType);
		}
	}
}

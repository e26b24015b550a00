// A plain stand-in for Unity's bridge to the Android activity, not the activity: each call on the
// current activity is printed and kept in a list. It never calls back, so a payment or a share
// brings no coins. Written for this project from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject {
		/// <summary>
		/// The calls made on the activity, as method("argument", ...).
		/// </summary>
		internal static readonly List<string> calls = new List<string>();

		public void Call(string methodName, params object[] args) {
			string call = methodName + "(" + string.Join(", ", args.Select(a => "\"" + a + "\"")) + ")";
			Console.WriteLine("activity: " + call);
			calls.Add(call);
		}
	}

	/// <summary>
	/// Its only static field that the scripts read is UnityPlayer's currentActivity.
	/// </summary>
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) {
		}

		public T GetStatic<T>(string fieldName) {
			return (T)(object)new AndroidJavaObject();
		}
	}
}

// Part of the stand-in of Unity's engine for running the game's scripts outside Unity: the Android activity (billing, exit, music setting).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public static bool BillingPaid;
		protected readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
			Debug.Log("AndroidJavaObject.GetStatic " + className + "." + fieldName);
			return default(T);
		}

		/// <summary>
		/// Unity calls the named Java method; here only a billing request, answered next frame
		/// through orderNotify as paid or not per BillingPaid, and the exit request act, and
		/// everything else is logged.
		/// </summary>
		public void Call(string methodName, params object[] args)
		{
			if (methodName == "StartActivity0")
			{
				string objectName = (string)args[0], order = (string)args[1];
				string answer = order + (BillingPaid ? "|1|" : "|0|");
				Debug.Log("billing " + order + " -> " + objectName + ": " + answer);
				Host.OnNextFrame(() =>
				{
					foreach (GameObject go in Host.AllObjects())
						if (go.name == objectName && go.activeInHierarchy) { go.SendMessage("orderNotify", answer); return; }
					Debug.LogError("billing: no object named " + objectName);
				});
			}
			else if (methodName == "otherFunction" && args.Length > 1 && (string)args[1] == "exit") Application.Quit();
			else Debug.Log("AndroidJavaObject.Call " + methodName + "(" + string.Join(", ", args) + ")");
		}

		// musicEnable: 0 = the device's music setting is on (SoundController then keeps music and effects on).
		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "musicEnable" && typeof(T) == typeof(int)) return (T)(object)0;
			Debug.Log("AndroidJavaObject.Call " + methodName + "(" + string.Join(", ", args) + ")");
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

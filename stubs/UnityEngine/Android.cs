// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject), through which the game
// reaches the phone's store, ads and leaderboard. No phone is here: each call is printed, nothing
// is paid, and every call answers null or the default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		public T GetStatic<T> (string fieldName)
		{
			Console.WriteLine ("[java] " + className + "." + fieldName);
			if (typeof (T) == typeof (AndroidJavaObject))
				return (T)(object)new AndroidJavaObject (className + "." + fieldName);
			return default (T);
		}

		public void Call (string methodName, params object[] args)
		{
			Console.WriteLine ("[java] " + className + "." + methodName + "(" + string.Join (", ", args) + ")");
		}

		public T Call<T> (string methodName, params object[] args)
		{
			Call (methodName, args);
			return default (T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}

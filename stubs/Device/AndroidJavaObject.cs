// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI). There is no Java VM: a
// class name leads to the simulated device's bridge class in Device.cs, and an unknown class name throws, as a
// missing Java class does.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly Func<string, object[], object> javaClass;

		public AndroidJavaObject(string className, params object[] args)
		{
			javaClass = Device.JavaClass(className);
		}

		public void Call(string methodName, params object[] args) { javaClass(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return (T)javaClass(methodName, args); }
		public void CallStatic(string methodName, params object[] args) { javaClass(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)javaClass(methodName, args); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		/// <summary> Attaches the calling thread to the Java VM: always succeeds (JNI_OK). </summary>
		public static int AttachCurrentThread() { return 0; }
	}
}

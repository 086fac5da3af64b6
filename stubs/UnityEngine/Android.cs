// Stands in for Unity's Android Java bridge: there is no Java VM, so no Java class can be found.
using System;

namespace UnityEngine
{
	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}
	}

	public class AndroidJavaObject
	{
		protected AndroidJavaObject()
		{
		}

		/// <summary>Fails as Unity does when the class isn't there: no class is there without a Java VM.</summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			throw NotFound(className);
		}

		internal static AndroidJavaException NotFound(string className)
		{
			return new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			throw NotFound(GetType().Name);
		}

		public T GetStatic<T>(string fieldName)
		{
			throw NotFound(GetType().Name);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			throw NotFound(GetType().Name);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			throw NotFound(className);
		}
	}

	public static class AndroidJNI
	{
		private const int JniError = -1;

		/// <summary>There is no Java VM to attach to.</summary>
		public static int AttachCurrentThread()
		{
			return JniError;
		}

		public static int DetachCurrentThread()
		{
			return JniError;
		}
	}
}

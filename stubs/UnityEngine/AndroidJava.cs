// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the Java side's
// UnityPlayer.UnitySendMessage. A class marked [JavaClass("com.x.Y")] (in Plugins) is the Java side of
// that class: one instance per Java class name, its public members called by name through reflection.
// Answers from the Java side reach the game on the main thread at the start of the next frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Java classes are reached by name: AndroidJavaClass looks up one shared instance of a
	/// [JavaClass]-marked type, and Call, CallStatic and Get reach its public members through
	/// reflection.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class JavaClassAttribute : Attribute
	{
		public JavaClassAttribute(string javaClassName)
		{
			JavaClassName = javaClassName;
		}

		public string JavaClassName { get; private set; }
	}

	public class AndroidJavaObject
	{
		internal object target;
		internal string javaName;

		internal AndroidJavaObject()
		{
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return Convert<ReturnType>(Invoke(methodName, args));
		}

		public FieldType Get<FieldType>(string fieldName)
		{
			if (target == null)
				return Missing<FieldType>(fieldName);
			FieldInfo f = target.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
			if (f != null)
				return Convert<FieldType>(f.GetValue(target));
			PropertyInfo p = target.GetType().GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
			if (p != null)
				return Convert<FieldType>(p.GetValue(target));
			return Missing<FieldType>(fieldName);
		}

		object Invoke(string methodName, object[] args)
		{
			if (target != null)
				foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
					if (m.Name == methodName && m.GetParameters().Length == args.Length)
						try
						{
							return m.Invoke(m.IsStatic ? null : target, args);
						}
						catch (TargetInvocationException e)
						{
							ExceptionDispatchInfo.Capture(e.InnerException).Throw();
						}
			// A method that matches by neither name nor argument count only logs and gives the
			// default value here, unlike Unity, which throws an AndroidJavaException.
			return Missing<object>(methodName);
		}

		T Missing<T>(string member)
		{
			Debug.Log("AndroidJava: " + javaName + "." + member + " has no stand-in");
			return default(T);
		}

		static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject))
				return (T)(object)new AndroidJavaObject { target = value, javaName = value.GetType().Name };
			if (value == null)
				return default(T);
			if (value is T)
				return (T)value;
			return (T)System.Convert.ChangeType(value, typeof(T));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static Dictionary<string, object> javaClasses;

		public AndroidJavaClass(string className)
		{
			javaName = className;
			// An unknown class name leaves target null, so later calls log and return defaults
			// instead of throwing as Unity does.
			target = JavaSide(className);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Call(methodName, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return Call<ReturnType>(methodName, args);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return Get<FieldType>(fieldName);
		}

		static object JavaSide(string className)
		{
			if (javaClasses == null)
			{
				javaClasses = new Dictionary<string, object>();
				try
				{
					Assembly.Load("Plugins");
				}
				catch (Exception)
				{
				}
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try
					{
						types = a.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = e.Types;
					}
					foreach (Type t in types)
						if (t != null)
							foreach (JavaClassAttribute attr in t.GetCustomAttributes(typeof(JavaClassAttribute), false))
								javaClasses[attr.JavaClassName] = Activator.CreateInstance(t);
				}
			}
			object found;
			return javaClasses.TryGetValue(className, out found) ? found : null;
		}
	}

	public static class AndroidJavaStandIn
	{
		static readonly ConcurrentQueue<Action> posts = new ConcurrentQueue<Action>();

		// Runs on the main thread at the start of the next frame.
		public static void Post(Action action)
		{
			posts.Enqueue(action);
		}

		// UnityPlayer.UnitySendMessage: the named object gets the message at the next frame, if it exists.
		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			Post(() =>
			{
				GameObject go = GameObject.Find(gameObjectName);
				if (go == null)
					Debug.Log("UnitySendMessage: no object " + gameObjectName + " for " + methodName);
				else
					go.SendMessage(methodName, message, true, SendMessageOptions.DontRequireReceiver);
			});
		}

		internal static void Drain()
		{
			Action action;
			while (posts.TryDequeue(out action))
				try
				{
					action();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
		}
	}
}

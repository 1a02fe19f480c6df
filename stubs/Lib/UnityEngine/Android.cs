// Stand-in for UnityEngine's Android JNI bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI),
// Social and SocialPlatforms.IAchievement. There is no device: calls do nothing and answer default,
// except that a static call answering a Java object (a plugin's getInstance) gives one of the class.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public string className { get; }

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => default(T);
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) =>
			typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
		public T GetStatic<T>(string fieldName) => default(T);
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		/// <summary>0 means attached.</summary>
		public static int AttachCurrentThread() => 0;
	}

	public static class Social
	{
		public static void ShowAchievementsUI() => Debug.Log("Social.ShowAchievementsUI");
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		bool hidden { get; }
		DateTime lastReportedDate { get; }
		void ReportProgress(Action<bool> callback);
	}
}

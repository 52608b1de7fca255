// Stand-in for the phone's Java side (AndroidJavaClass, AndroidJavaObject): the current activity's
// music scan runs on this machine, over the folder named by MUSIC_FOLDER (default: music/ in the
// working folder), and answers GetMusic as the Java side would.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) where T : new() { return new T(); }
	}

	public class AndroidJavaObject
	{
		private string[] paths = new string[0];

		// GetFile: finds the .mp3 files, then sends GetFileDone("Done" or "None") to GetMusic in a later frame.
		public void Call(string methodName)
		{
			string folder = Path.GetFullPath(Environment.GetEnvironmentVariable("MUSIC_FOLDER") ?? "music");
			paths = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.mp3", SearchOption.AllDirectories).OrderBy(p => p).ToArray() : new string[0];
			Engine.Send("GetMusic", "GetFileDone", paths.Length > 0 ? "Done" : "None");
		}

		// GetListName: the files' names, extension kept; GetListPath: their full paths, in the same order.
		public T Call<T>(string methodName)
		{
			return (T)(object)(methodName == "GetListName" ? paths.Select(Path.GetFileName).ToArray() : paths);
		}
	}
}

/*
 * Bridges to an Android plugin that scans the device for music. GetFile starts the scan, and the
 * plugin's answer arrives through GetFileDone. "Done" fetches name and path arrays, saves them to
 * the library and lists them. "None" clears the saved library and shows a notice.
 */
using UnityEngine;
using System.Collections;

public class GetMusic : MonoBehaviour
{
	public static GetMusic Instance;
	private string[] listName;
	private string[] listPath;
	private AndroidJavaObject javaPlugin;

	// Use this for initialization
	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// Keeps the current Android activity; GetFile needs it, so Start must have run first.
	/// </summary>
	void Start ()
	{
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		javaPlugin = unity.GetStatic<AndroidJavaObject>("currentActivity");
		Debug.Log ("Call JAVA");
	}
	
	public  void GetFile ()
	{
		StartCoroutine (GetFileCoroutine ());
	}

	/// <summary>
	/// Waits one frame before making the Java call.
	/// </summary>
	IEnumerator GetFileCoroutine ()
	{
		yield return null;
		Debug.Log (javaPlugin);
		Debug.Log ("Call Java2");
		
		javaPlugin.Call ("GetFile");
		Debug.Log ("Call Java3");
	}
	
	/// <summary>
	/// Any message other than "Done" or "None" is only logged. The name and path arrays are stored
	/// and shown side by side, so index k in one matches index k in the other.
	/// </summary>
	public void GetFileDone (string mess)
	{
		Debug.Log (mess);
		if (mess == "Done") {
			listName = javaPlugin.Call<string[]> ("GetListName");
			Debug.Log (listName [0]);
			listPath = javaPlugin.Call<string[]> ("GetListPath");
			Debug.Log (listPath [0]);
			SaveLibrary.library.nameSong = listName;
			SaveLibrary.library.pathSong = listPath;
			SaveLibrary.SaveProfile ();
			Debug.Log ("Call Java4");
			SelectSongWindow.Instance.ShowListMusicDevice (listName, listPath, true);
		} else if (mess == "None") {
			SaveLibrary.library.nameSong = null;
			SaveLibrary.library.pathSong = null;
			SaveLibrary.SaveProfile ();
			SelectSongWindow.Instance.ShowSelectSong (false);
			SelectSongWindow.Instance.ShowButtonType (true);
			NoticeWindow.Instance.Title = "You don't have any song on device. Let copy mp3 file to device and try again";
			NoticeWindow.Instance.Fail = true;
		}
	}
}

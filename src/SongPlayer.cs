using UnityEngine;

/// <summary>
/// Plays a song's clip and keeps the song's clock, in seconds from its start. The clock goes on past
/// the clip's end until the song is stopped, so notes placed after it still come due.
/// </summary>
public class SongPlayer : MonoBehaviour {
	public AudioSource audioSource;
	public float Clock;
	public bool IsPaused;

	public void PlaySong(AudioClip clip) {
		audioSource.Stop();
		audioSource.clip = clip;
		Clock = 0;
		Play();
	}

	public void Play() {
		IsPaused = false;
		audioSource.Play();
	}

	public void Pause() {
		IsPaused = true;
		audioSource.Pause();
	}

	public void Stop() {
		IsPaused = false;
		audioSource.Stop();
		audioSource.clip = null;
		Clock = 0;
	}

	void Update () {
		if (audioSource.clip != null && !IsPaused)
			Clock += Time.deltaTime;
	}
}

/*
 * The game's music on the object "Sound". check plays 战斗音乐 while the fight panel (战斗界面, the
 * object holding hpshow) is active and 主音乐 otherwise, and restarts the music only when that
 * choice changes or the music was stopped. jiaobu plays the footstep sound once; stop stops the music.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource 音乐;
	public AudioClip 主音乐;
	public AudioClip 战斗音乐;
	public AudioClip 脚步声;
	public GameObject 战斗界面;

	void Start () {
		check();
	}

	public void check(){
		AudioClip want = 主音乐;
		if (战斗界面 != null && 战斗界面.activeInHierarchy) {
			want = 战斗音乐;
		}
		if (音乐.clip == want && 音乐.isPlaying) {
			return;
		}
		音乐.clip = want;
		音乐.loop = true;
		音乐.Play();
	}

	public void jiaobu(){
		音乐.PlayOneShot(脚步声);
	}

	public void stop(){
		音乐.Stop();
	}
}

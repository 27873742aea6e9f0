/*
 * Keeps the last instance to wake in the static Manager, so PlayMenuForward and PlayMenuBack play
 * its clips through Source; both need that Awake to have run first.
 */
using UnityEngine;

/// <summary>
/// Plays the menus' sounds through its AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager Manager;

	public AudioSource Source;
	public AudioClip MenuForward;
	public AudioClip MenuBack;
	public AudioClip MenuBongoTry;

	void Awake()
	{
		Manager = this;
	}

	public void PlaySound(AudioClip clip)
	{
		Source.PlayOneShot(clip);
	}

	public static void PlayMenuForward()
	{
		Manager.PlaySound(Manager.MenuForward);
	}

	public static void PlayMenuBack()
	{
		Manager.PlaySound(Manager.MenuBack);
	}
}

/*
 * Plays a sound clip when the linked predator bites, but only if the bitten target carries a
 * Player component.
 */
using UnityEngine;

public class OnBiteSound : MonoBehaviour
{
	public SoundManager.Clip clip;
	public Predator predator;

	void Awake ()
	{
		predator.Bited += OnBited;
	}

	void OnBited (IDamageable prey)
	{
		var player = prey.go.GetComponent<Player> ();
		if (null != player) {
			SoundManager.playOnce (clip);
		}
	}
}

/*
 * Bridges the player's events to sound, vibration and statistics. Awake subscribes to the player,
 * speargun and spear events, so pCurrent and its speargun must be set beforehand. Each handler
 * first fades out the last tracked sound through FadePlaySound, then may start a new one and keep
 * its source in audioSource for the next fade.
 */
using UnityEngine;
using System;

public class PlayerController : MonoBehaviour {
	private const float SOUND_HIDE_DELAY = 0.5f;

	public Player pCurrent;
	private AudioSource audioSource;

	public event Action<Fish> CoughtFish;

	void Awake() {
		pCurrent.GetScarry += OnGetScarry;
		pCurrent.GetHit += OnHit;
		pCurrent.speargun.spear.SpearHit += OnSpearHit;
		pCurrent.speargun.spear.SpearMissed += OnSpearMissed;
		pCurrent.speargun.Shot += OnShot;
	}

	public void OnShot() {
		Statistic.current.spearsShot++;

		FadePlaySound();
		audioSource = SoundManager.playOnce(SoundManager.Clip.Shot);
	}

	public void OnBoost(bool push) {
		FadePlaySound();
		if(push) {
			audioSource = SoundManager.playOnce(SoundManager.Clip.Boost);
		}
		pCurrent.isBoost = push;
	}

	public void OnChangePosition(Vector2 delta) {
		pCurrent.rotationVector = delta;
	}

	private void OnSpearHit(IDamageable fish) {
		Vibrate();

		FadePlaySound();
		// Stops here unless Hit returns true; only then is a Fish counted, announced through
		// CoughtFish and, for a Predator, given a death sound.
		if(!fish.Hit(pCurrent, pCurrent.damageValue)) {
			return;
		}
		Fish _fish = fish.go.GetComponent<Fish>();
		if(_fish == null) {
			return;
		}
		Statistic.current.addFish(_fish);
		if(CoughtFish != null) {
			CoughtFish(_fish);
		}
		if(_fish is Predator) {
			audioSource = SoundManager.playOnce(SoundManager.Clip.PredatorDeath);
		}
	}

	private void OnSpearMissed() {
		FadePlaySound();
	}

	private void OnHit(Player source, IPredator predator) {
		FadePlaySound();

		// This clip's source is not kept, so the next handler will not fade it.
		SoundManager.playOnce(SoundManager.Clip.MaleHurt);

		Vibrate();
	}

	private void OnGetScarry(IPrey source, IPredator predator) {
		FadePlaySound();
		audioSource = SoundManager.playOnce(SoundManager.Clip.Scary);
	}

	private void FadePlaySound() {
		if(audioSource) {
			SoundManager.FadeOut(audioSource, SOUND_HIDE_DELAY);
		}
	}

	private void Vibrate() {
		if(Game.current.vibration) {
			Handheld.Vibrate();
		}
	}
}

/*
 * Drives one spawned effect: it ties the volume to the global effects volume, eases pitch with the
 * time scale and destroys itself once the clip should end.
 */
using System;

[Serializable]
public class SoundSource : UnityEngine.MonoBehaviour
{
	public bool dontChangePitch;

	public float originalPitch;

	public virtual void Awake()
	{
		this.audio.volume = system.SEVolume;
	}

	public virtual void go()
	{
		this.originalPitch = this.audio.pitch;
		this.audio.Play();
		// Lifetime is clip length divided by pitch: a 2 s clip at pitch 0.8 lives 2.5 s.
		UnityEngine.Object.Destroy(this.gameObject, this.audio.clip.length / this.audio.pitch);
	}

	public virtual void randomise()
	{
		this.audio.volume = UnityEngine.Random.Range(0.8f, 1f) * system.SEVolume;
		this.audio.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
	}

	public virtual void setVolume(float v)
	{
		this.audio.volume = v * system.SEVolume;
	}

	public virtual void LateUpdate()
	{
		if (this.GetComponent<UnityEngine.AudioSource>())
		{
			if (!this.dontChangePitch)
			{
				// The target pitch is originalPitch at time scale 1 and half of it at time scale
				// 0.
				this.audio.pitch = UnityEngine.Mathf.MoveTowards(this.audio.pitch, this.originalPitch * (0.5f + (0.5f * UnityEngine.Time.timeScale)), system.deltaTime);
			}
		}
	}

	public virtual void dont()
	{
		this.dontChangePitch = true;
	}

	public virtual void Update()
	{
		if (this.GetComponent<UnityEngine.AudioSource>())
		{
			if (this.audio.volume != system.SEVolume)
			{
				// Volumes set by setVolume or randomise drift back to SEVolume at 2 per second.
				this.audio.volume = UnityEngine.Mathf.MoveTowards(this.audio.volume, system.SEVolume, UnityEngine.Time.deltaTime * 2);
			}
		}
	}
}

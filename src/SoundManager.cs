/*
 * Plays the game's sound effects. Each public method plays its own clip once on the AudioSource
 * found in Awake, and PlayOneShot lets sounds overlap rather than cut each other off. The static
 * Instance refers to the first SoundManager that woke, and later copies remove themselves. The
 * console host's Scenes.Build adds the AudioSource before this component and fills every AudioClip
 * field by reflection.
 */
using UnityEngine;

/// <summary>
/// Plays each game sound once through the AudioSource on this object. The first instance
/// survives scene loads; copies created when a scene reloads destroy themselves.
/// </summary>
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Only the first instance to wake sets this. Nothing here clears it, so it keeps referring to
	/// that object across scene loads.
	/// </summary>
	public static SoundManager Instance;

	/// <summary>
	/// Looked up once in Awake on this same object; every play method below uses it.
	/// </summary>
	private AudioSource audioSource;

	/// <summary>
	/// The play methods' names do not always follow the field names: KrilinMultiBlast plays
	/// krilinMultiBlastSound, and MissSound plays missSound.
	/// </summary>
	public AudioClip clickSound;
	public AudioClip coinSound;
	public AudioClip attackSound1;
	public AudioClip missSound;
	public AudioClip hitSound;
	public AudioClip explosionSound;
	public AudioClip smallBlastSound;
	public AudioClip miniExplosionSound;
	public AudioClip diaBaySound;
	public AudioClip throwSound;
	public AudioClip chargeSound;
	public AudioClip chargeSound2;
	public AudioClip chargeSound3;
	public AudioClip beamSound;
	public AudioClip krilinMultiBlastSound;
	public AudioClip teleportSound;
	public AudioClip ligntingSound;
	public AudioClip auraSound;
	public AudioClip basicBeamChargeSound;
	public AudioClip bigbangFireSound;
	public AudioClip skillFireSound;
	public AudioClip deathFallSound;
	public AudioClip discSkillSound;
	public AudioClip kiExplosionSound;
	public AudioClip ligntingChargeSound;
	public AudioClip massChargeSound;
	public AudioClip powerUpSound;
	public AudioClip axitSound;
	public AudioClip sbcFireSound;
	public AudioClip scatterBeamSound;
	public AudioClip senzuSound;
	public AudioClip telekinesisFireSound;

	void Awake ()
	{
		// A later copy finds Instance already set to another object and destroys its own game
		// object, so only the first survives.
		if (Instance == null) 
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} 
		else if (this != Instance) 
		{
			Destroy(gameObject);
		}
		// The AudioSource is looked up on this object whichever branch above ran.
		audioSource = GetComponent<AudioSource> ();
	}

	public void MakeClickSound ()
	{
		// PlayOneShot starts the clip on top of whatever the source is already playing; every
		// method below does the same with its own clip.
		audioSource.PlayOneShot (clickSound);
	}

	public void MakeCoinSound ()
	{
		audioSource.PlayOneShot (coinSound);
	}

	public void MakeAttackSound1 ()
	{
		audioSource.PlayOneShot (attackSound1);
	}

	public void MissSound ()
	{
		audioSource.PlayOneShot (missSound);
	}

	public void HitSound ()
	{
		audioSource.PlayOneShot (hitSound);
	}

	public void ExplosionSound ()
	{
		audioSource.PlayOneShot (explosionSound);
	}

	public void SmallBlastSound ()
	{
		audioSource.PlayOneShot (smallBlastSound);
	}

	public void MakeMiniExplosionSound ()
	{
		audioSource.PlayOneShot (miniExplosionSound);
	}

	public void DiaBaySound ()
	{
		audioSource.PlayOneShot (diaBaySound);
	}

	public void ThrowSound ()
	{
		audioSource.PlayOneShot (throwSound);
	}

	public void ChargeSound ()
	{
		audioSource.PlayOneShot (chargeSound);
	}

	public void ChargeSound2 ()
	{
		audioSource.PlayOneShot (chargeSound2);
	}

	public void ChargeSound3 ()
	{
		audioSource.PlayOneShot (chargeSound3);
	}

	public void BeamSound ()
	{
		audioSource.PlayOneShot (beamSound);
	}

	public void KrilinMultiBlast ()
	{
		audioSource.PlayOneShot (krilinMultiBlastSound);
	}

	public void TeleportSound ()
	{
		audioSource.PlayOneShot (teleportSound);
	}

	public void LigntingSound ()
	{
		audioSource.PlayOneShot (ligntingSound);
	}

	public void MakeAuraSound ()
	{
		audioSource.PlayOneShot (auraSound);
	}

	public void MakeBasicBeamCharge ()
	{
		audioSource.PlayOneShot (basicBeamChargeSound);
	}

	public void MakeBigbangFire ()
	{
		audioSource.PlayOneShot (bigbangFireSound);
	}

	public void MakeSkillFire ()
	{
		audioSource.PlayOneShot (skillFireSound);
	}

	public void MakeDeathFall ()
	{
		audioSource.PlayOneShot (deathFallSound);
	}

	public void MakeDiscSkill ()
	{
		audioSource.PlayOneShot (discSkillSound);
	}

	public void MakeKiExplosion ()
	{
		audioSource.PlayOneShot (kiExplosionSound);
	}

	public void MakeLigntingCharge ()
	{
		audioSource.PlayOneShot (ligntingChargeSound);
	}

	public void MakeMassCharge ()
	{
		audioSource.PlayOneShot (massChargeSound);
	}

	public void MakePowerUp ()
	{
		audioSource.PlayOneShot (powerUpSound);
	}

	public void MakeAxit ()
	{
		audioSource.PlayOneShot (axitSound);
	}

	public void MakeSbcFire ()
	{
		audioSource.PlayOneShot (sbcFireSound);
	}

	public void MakeScatterBeam ()
	{
		audioSource.PlayOneShot (scatterBeamSound);
	}

	public void MakeSenzu ()
	{
		audioSource.PlayOneShot (senzuSound);
	}

	public void MakeTelekinesisFire ()
	{
		audioSource.PlayOneShot (telekinesisFireSound);
	}
}

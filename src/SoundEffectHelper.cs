/*
 * Gives this object parameterless public methods, each forwarding to one SoundManager method, so
 * callers on this object can reach the shared sound player without a reference to it. Each call
 * goes through SoundManager.Instance, so a SoundManager must exist when it runs. Some wrapper
 * names differ from the method they call.
 */
using UnityEngine;

public class SoundEffectHelper : MonoBehaviour
{
	public void ExplosionSound () {
		SoundManager.Instance.ExplosionSound ();
	}

	public void SmallBlastSound () {
		SoundManager.Instance.SmallBlastSound ();
	}

	public void MissSound () {
		SoundManager.Instance.MissSound ();
	}

	/// <summary>
	/// Forwards to MakeAttackSound1, the same sound KiBar plays on a hit.
	/// </summary>
	public void AttackSound () {
		SoundManager.Instance.MakeAttackSound1 ();
	}

	public void DiaBaySound () {
		SoundManager.Instance.DiaBaySound ();
	}

	public void ThrowSound () {
		SoundManager.Instance.ThrowSound ();
	}

	public void ChargeSound () {
		SoundManager.Instance.ChargeSound ();
	}

	public void ChargeSound2 () {
		SoundManager.Instance.ChargeSound2 ();
	}

	public void ChargeSound3 () {
		SoundManager.Instance.ChargeSound3 ();
	}

	public void BeamSound () {
		SoundManager.Instance.BeamSound ();
	}

	/// <summary>
	/// Forwards to SoundManager.KrilinMultiBlast, which lacks the Sound suffix.
	/// </summary>
	public void KrilinMultiBlastSound () {
		SoundManager.Instance.KrilinMultiBlast ();
	}

	public void TeleportSound () {
		SoundManager.Instance.TeleportSound ();
	}

	/// <summary>
	/// Forwards to SoundManager.LigntingSound, spelled as declared there.
	/// </summary>
	public void LightingSound () {
		SoundManager.Instance.LigntingSound ();
	}

	public void MakeAuraSound () {
		SoundManager.Instance.MakeAuraSound ();
	}

	public void MakeBasicBeamCharge () {
		SoundManager.Instance.MakeBasicBeamCharge ();
	}

	public void MakeBigbangFire () {
		SoundManager.Instance.MakeBigbangFire ();
	}

	public void MakeSkillFire () {
		SoundManager.Instance.MakeSkillFire ();
	}

	public void MakeDeathFall () {
		SoundManager.Instance.MakeDeathFall ();
	}

	public void MakeDiscSkill () {
		SoundManager.Instance.MakeDiscSkill ();
	}

	public void MakeKiExplosion () {
		SoundManager.Instance.MakeKiExplosion ();
	}

	public void MakeLigntingCharge () {
		SoundManager.Instance.MakeLigntingCharge ();
	}

	public void MakeMassCharge () {
		SoundManager.Instance.MakeMassCharge ();
	}

	public void MakePowerUp () {
		SoundManager.Instance.MakePowerUp ();
	}

	public void MakeAxit () {
		SoundManager.Instance.MakeAxit ();
	}

	public void MakeSbcFire () {
		SoundManager.Instance.MakeSbcFire ();
	}

	public void MakeScatterBeam () {
		SoundManager.Instance.MakeScatterBeam ();
	}

	public void MakeSenzu () {
		SoundManager.Instance.MakeSenzu ();
	}

	public void MakeTelekinesisFire () {
		SoundManager.Instance.MakeTelekinesisFire ();
	}
}

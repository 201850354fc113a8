using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a chain of particle bursts with rising pitch, then hands control back to the parent clock.
/// </summary>
public class ClockExplosion : MonoBehaviour {

	private int explosions;
	private GeneralSoundPlayer gsp;
	// Kept from the start, since the explosion leaves the clock after its first chain.
	private ClockEngine clock;
	// Use this for initialization
	void Awake () {
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
		clock = transform.parent.gameObject.GetComponent<ClockEngine>();
	}
	
	void Start () {
	
	}

	// Gameobject that handles explosion for the clock
	public void Explode(int times)
	{
		explosions = times;
		// Bursts start 0.35 s in and then every 0.7 s, e.g. 0.35, 1.05, 1.75 and 2.45 for four.
		float nextStartMoment = 0.35f;
		for(int i = 0; i < explosions; i++)
		{

			StartCoroutine(EmitExplosion(nextStartMoment, i));
			// delay
			nextStartMoment += 0.7f;
		}
	}

	private IEnumerator EmitExplosion(float s, int pitch)
	{

		yield return new WaitForSeconds(s);
		ParticleSystem ps = gameObject.GetComponent<ParticleSystem>();
		// Pitch rises from 1 toward 2 with the burst index; explosions shrinks as bursts finish,
		// so later bursts rise faster.
		gsp.Play (SFX.GetSFX ("UnlocalizedSounds/Effects/Fanfare"),1f, 1f+(float)pitch/explosions);
		ps.enableEmission = true;
		yield return new WaitForSeconds(ps.duration);
		ps.enableEmission = false;
		explosions--;
		if(explosions<=0)
		{
			// The last burst calls the clock, then detaches from it so it is not moved with the
			// clock afterwards.
			clock.ExplosionCallBackReturnToOriginalPosition();
			transform.parent = null;
		}
	}

	private IEnumerator GracefullyCallBackToClock()
	{
		yield return new WaitForEndOfFrame();

	}

	// Update is called once per frame
	void Update () 
	{
		// The L key fires four explosions directly.
		if(Input.GetKeyDown(KeyCode.L))
		{
			Explode(4);
		}
	}
}

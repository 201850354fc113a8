/*
 * Runs a character that eats bakery items and drinks from containers handed to it. Awake runs a
 * fixed series of overridable setup steps (animated body, mouth and drink points, click collider,
 * animation names, sounds), so a subclass replaces only the steps it needs. Eat and Drink accept
 * an item only while consumerState is Idle: they switch to Consuming, deactivate the grabby and
 * start a coroutine that tweens it to the mouth and plays an animation. Each coroutine ends in a
 * virtual reaction coroutine that sets Reacting and later Idle, which frees the consumer for the
 * next item.
 */
using UnityEngine;
using System.Collections;

public class Consumer : MonoBehaviour
{
    public string[] 				eatAnims;
    public string 					drinkAnim;

    public AudioClip[]				goodTasteSounds;
	public AudioClip[]				badTasteSounds;
	public AudioClip[]				happySounds;
	public AudioClip[]				slurpEndSounds;
	public AudioClip				chewSound;

    /// <summary>
    /// Cached in Awake before any setup step runs, because every step reads it.
    /// </summary>
    protected   GameObject          _gameObject;
    public      GameObject          animObject;
    public      GameObject          mouthObject;

    public      Vector3             mouthPosition;
    public      Vector3             drinkPosition;

	public ConsumerState			consumerState;

	/// <summary>
	/// Added by the base SetSounds and played only while a drink lasts; subclasses get it by
	/// calling base.SetSounds first.
	/// </summary>
	protected AudioSource			loopingAudioSource;
	
	
	protected virtual void Awake(){
		_gameObject = gameObject;
        
        // Each step is virtual, and these five calls are the only place Awake uses them, so
        // overrides take effect here.
        SetAnimObject();
        CalculateMouthAndDrinkPositions();
        CreateCollider();
        SetAnimations();
		SetSounds();
	}


    protected virtual void SetAnimObject(){
        animObject = _gameObject.transform.FindChild("Body").gameObject;
    }

	protected virtual void SetSounds(){
		slurpEndSounds = new AudioClip[]{
			SFX.GetSFX("UnlocalizedSounds/Effects/Slurp_coffee_end"),
			SFX.GetSFX("UnlocalizedSounds/Effects/Slurp_coffee_end_2"),
			SFX.GetSFX("UnlocalizedSounds/Effects/Slurp_coffee_end_burp"),
		};
        
		// Plays the slurp clip on a loop until DrinkCoroutine stops it.
		loopingAudioSource = _gameObject.AddComponent<AudioSource>();
        loopingAudioSource.loop = true;
        loopingAudioSource.clip = SFX.GetSFX("UnlocalizedSounds/Effects/Slurp_coffee");

    }

    protected virtual void CreateCollider(){
        // Any existing collider is destroyed so that the box set up below is the one used for
        // hits.
        if(_gameObject.collider != null){
            Destroy(_gameObject.collider);
        }
        BoxCollider collider = _gameObject.AddComponent<BoxCollider>();
        // A 130 by 130 box, 1 deep, centered 305 units above the object's origin.
        collider.size = new Vector3(130, 130, 1);
        collider.center = new Vector3(0, 305, 0);
    }

    protected virtual void SetAnimations(){
        eatAnims  = new string[] { "Eating1", "Eating2", "Eating3" };
        drinkAnim = "Drink";
    }

    /// <summary>
    /// Takes the mouth point from the Mouth sprite, correcting for the transparent border trimmed
    /// off its texture, then puts the drink point at a fixed offset below it.
    /// </summary>
    protected virtual void CalculateMouthAndDrinkPositions(){
        mouthObject = (_gameObject.transform.FindChild("Body").FindChild("Head").FindChild("Mouth")).gameObject;
        var mouthSprite = mouthObject.GetComponent<exSprite>();
        var collection = mouthSprite.GetCurrentElement();

        // Offset of the original frame's center from the trimmed rect's center, i.e.
        // (originalWidth/2) - (trimRect.x + trimRect.width/2): original width 100, trimmed width
        // 60 at x 10 gives 20 - 10 = 10.
        var collectionOffset = new Vector2(((float)(collection.originalWidth - collection.trimRect.width)) * 0.5f - collection.trimRect.x,
            ((float)(collection.originalHeight - collection.trimRect.height)) * 0.5f - collection.trimRect.y);
        // x subtracts the offset while y adds it, plus an 8-unit nudge; z is pinned at -1950 for
        // the tween target.
        mouthPosition    = new Vector3(mouthObject.transform.position.x - collectionOffset.x, mouthObject.transform.position.y + collectionOffset.y + 8, -1950);

        // Drink point sits 36 units below and 10 left of the mouth.
        drinkPosition    = mouthPosition + Vector3.down*36 + Vector3.left*10;
    }


    /// <summary>
    /// Marks both target points in the Unity editor: red for the mouth, blue for the drink point.
    /// </summary>
    private void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(mouthPosition, 5);

        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(drinkPosition, 5);
    }

    public virtual bool Eat(Grabby grabby, TeaPartyController tpc){
        
        // When idle it returns true for any grabby, but only a BakeryGrabby is deactivated and
        // eaten; when busy it returns false.
        if(consumerState == ConsumerState.Idle){

            if(grabby is BakeryGrabby){
                grabby.state    = GrabbyState.Inactive;
                consumerState   = ConsumerState.Consuming;

                StartCoroutine(EatBakeryRoutine((BakeryGrabby)grabby, tpc));
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// This routine never sets Idle itself; the consumer stays busy until ReactToBakery finishes.
    /// </summary>
    IEnumerator EatBakeryRoutine(BakeryGrabby grabby, TeaPartyController tpc){

        // move grabby to mouth and scale it down
        iTween.ScaleTo( grabby._gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.6f));
        iTween.MoveTo(  grabby._gameObject, iTween.Hash("position", mouthPosition, "time", 0.6f));

        // play random eat anim
        float animTime = PlayAnimation(RandomEatAnimationString());
        // The chew sound starts 0.5 s into the animation, and the second wait covers the rest, so
        // the reaction begins when the clip ends.
        float delaySound = 0.5f;
        yield return new WaitForSeconds(delaySound);

        GameController.PlaySound(chewSound);

        yield return new WaitForSeconds(animTime - delaySound);
        animObject.animation.Stop();

        // play reaction
        yield return StartCoroutine(ReactToBakery(grabby, tpc));
    }
    /// <summary>
    /// Refuses when busy, when the container is empty, or when its level is at or below MIN_LIQUID.
    /// </summary>
    public virtual bool Drink(ContainerGrabby grabby){
        
        // MIN_LIQUID is the empty level, so a cup at or below it is refused.
        if(consumerState == ConsumerState.Idle && grabby.LiquidType != LiquidType.Empty && grabby.currentLiquidLevel > ContainerGrabby.MIN_LIQUID){
            grabby.state   = GrabbyState.Inactive;
            consumerState  = ConsumerState.Consuming;

            StartCoroutine(DrinkCoroutine(grabby));

            return true;
        }

        return false;
    }

    IEnumerator DrinkCoroutine(ContainerGrabby grabby){

        // start moving grabby towards mouth        
        iTween.MoveTo( grabby._gameObject, iTween.Hash("position", drinkPosition, "time", 0.6f));
		loopingAudioSource.Play();

        // decide level decrease per second until drink is over (the animation time)
        float time = PlayAnimation(drinkAnim);
        // Level to drain, spread over the drink clip's length: a level of 80, MIN_LIQUID of 20 and
        // a 2 s clip give dist 60 and speed 30 per second.
        float dist = Mathf.Max(grabby.currentLiquidLevel - ContainerGrabby.MIN_LIQUID, -3f);
        float speed = dist/time;
        while(time > 0){
            // Clamped to MIN_LIQUID..MAX_LIQUID so frame-time overshoot cannot go past empty.
            grabby.currentLiquidLevel = Mathf.Clamp(grabby.currentLiquidLevel - speed*Time.deltaTime, ContainerGrabby.MIN_LIQUID, ContainerGrabby.MAX_LIQUID);
            grabby.UpdateLiquidLevel(grabby.currentLiquidLevel);
            time -= Time.deltaTime;
            yield return null;
        }

        // Read before the grabby is reset and released, so the reaction gets the type it had
        // during the drink.
        LiquidType consumedLiquidType = grabby.LiquidType;

        grabby.state = GrabbyState.Idle;
        grabby.ResetStates();
		grabby.ReleaseObject();

		loopingAudioSource.Stop();

         yield return StartCoroutine(ReactToDrink(consumedLiquidType));
        
        // Set again after the reaction coroutine returns, so an override that leaves the state
        // elsewhere still ends Idle.
        consumerState   = ConsumerState.Idle;
    }

    /// <summary>
    /// Default reaction holds Reacting for one frame only.
    /// </summary>
    public virtual IEnumerator ReactToDrink(LiquidType liquidType){
        consumerState = ConsumerState.Reacting;
        yield return null;
        consumerState = ConsumerState.Idle;
    }

    public virtual IEnumerator ReactToBakery(BakeryGrabby grabby, TeaPartyController tpc){
        consumerState = ConsumerState.Reacting;
        yield return null;
        consumerState = ConsumerState.Idle;
    }


    /// <summary>
    /// Returns the clip's length so callers can wait exactly as long as it plays.
    /// </summary>
    public float PlayAnimation(string name){
        animObject.animation.Play(name);
        return animObject.animation.GetClip(name).length;
    }


    string RandomEatAnimationString(){
        // Random.Range with int bounds excludes the upper one, so any index from 0 to Length-1 can
        // come up; the array needs at least one entry.
        return eatAnims[Random.Range(0, eatAnims.Length)];
    }
    protected virtual AudioClip RandomGoodTastingSound(){
        return goodTasteSounds[Random.Range(0, goodTasteSounds.Length)];
    }
    protected virtual AudioClip RandomBadTastingSound(){
        return badTasteSounds[Random.Range(0, badTasteSounds.Length)];
    }
    protected virtual AudioClip RandomHappySound(){
        return happySounds[Random.Range(0, happySounds.Length)];
    }
    protected virtual AudioClip RandomSlurpEndSound(){
        return slurpEndSounds[Random.Range(0, slurpEndSounds.Length)];
    }

    /// <summary>
    /// Plays the Happy clip on animObject together with a random happy sound.
    /// </summary>
    public virtual void HappyReaction(){
        PlayAnimation("Happy");
        GameController.PlaySound(RandomHappySound());
    }

}

/*
 * A tea-party guest who reacts to drinks and baked items with an animation and a taste sound, and
 * to food also with a spoken comment chosen by ReactionaryComment. Speech goes through PlayClip,
 * which animates her mouth and returns the clip length so routines can wait it out. Each speech
 * routine sets consumerState back to Idle when it ends. StopSpeaking cuts every such routine, and
 * Eat and Drink call it first when she is Idle.
 */
using System.Collections;
using UnityEngine;

public class TP_Pippi : Consumer {
	private AudioClip[] spicyComments;
	private AudioClip[] disgustingComments;
	private AudioClip[] nailComments;
	private AudioClip[] generalComments;
	private AudioClip burntComment;
	private AudioClip[] candyComments;
	private AudioClip[] pancakeComments;

	public static readonly string disgustingAnim = "Disgusting";
	public static readonly string deliciousAnim = "Delicious";
	public static readonly string happyAnim = "Happy";
	public static readonly string hotAnim = "Hot";
	public static readonly string speakAnim = "Speak";
	public static readonly string boredAnim = "Bored";
	/// <summary>
	/// Inclusive limits that IsEnjoyable applies to items other than candy and pancakes. The spicy
	/// limit also chooses the hot animation.
	/// </summary>
	public static readonly int MAX_ACCEPTABLE_SWEET = 65;
	public static readonly int MAX_ACCEPTABLE_SALT = 45;
	public static readonly int MAX_ACCEPTABLE_SPICY = 80;
	public static readonly int MAX_ACCEPTABLE_DISGUSTING = 80;
	public static readonly int MAX_ACCEPTABLE_VEGETABLE = 80;
	public static readonly int MAX_ACCEPTABLE_EXTREME = 70;
	protected override void Awake()
	{
		base.Awake();
		SetCommentSounds();
	}
	private AudioClip ReactionaryComment(Consumable consumable)
	{
		AudioClip comment = null;
		// The first matching case wins, so a burnt item gets the burnt comment even if it is spicy
		// or has nails.
		if(consumable.IsBurnt()) 
		{
			comment = burntComment;
		}
		else if(consumable.spicy>70)
		{
			comment = spicyComments[Random.Range(0, spicyComments.Length)];
		}
		else if(consumable.discusting>70)
		{
			comment = disgustingComments[Random.Range(0, disgustingComments.Length)];
		}
		else if(consumable.hasNails)
		{
			comment = nailComments[Random.Range(0, nailComments.Length)];
		}
		else if(consumable.type == ConsumableType.pancake)
		{
			comment = pancakeComments[Random.Range(0, pancakeComments.Length)];
		}
		else if(consumable.type == ConsumableType.candy)
		{
			comment = candyComments[Random.Range(0, candyComments.Length)];
		}
		else if(IsEnjoyable(consumable))
		{
			comment = generalComments[Random.Range(0, generalComments.Length)];
		}
		return comment;
	}
	protected void SetCommentSounds()
	{
		spicyComments = new AudioClip[]{
			Localizer.GetSound ("019_07"),
			Localizer.GetSound ("019_08")
		};
		disgustingComments = new AudioClip[]{
			Localizer.GetSound ("019_09"),
			Localizer.GetSound ("019_10")
		};
		nailComments = new AudioClip[]{
			Localizer.GetSound ("019_11"),
			Localizer.GetSound ("019_12")
		};
		generalComments = new AudioClip[]{
			Localizer.GetSound ("019_13"),
			Localizer.GetSound ("019_14")
		};
		burntComment = Localizer.GetSound("019_15");
		candyComments = new AudioClip[]{
			Localizer.GetSound("019_16"),
			Localizer.GetSound("019_17")
		};
		pancakeComments = new AudioClip[]{
			Localizer.GetSound("019_19"),
			Localizer.GetSound("019_18")
		};
	}

	protected override void SetSounds()
	{
		base.SetSounds();
		goodTasteSounds = new AudioClip[]{
			Guttural.GetGuttural("PIPPI_Smask_0"),
			Guttural.GetGuttural("PIPPI_Smask_1"),
			Guttural.GetGuttural("PIPPI_Smask_2"),
			Guttural.GetGuttural("PIPPI_Smask_3"),
			Guttural.GetGuttural("PIPPI_Smask_5")
		};
		badTasteSounds = new AudioClip[]{
			Guttural.GetGuttural("PIPPI_Smask_Fel_0"),
			Guttural.GetGuttural("PIPPI_Smask_Fel_1"),
			Guttural.GetGuttural("PIPPI_Smask_Fel_2")
		};
		happySounds = new AudioClip[]{
			Guttural.GetGuttural("PIPPI_Hurra_0"),
			Guttural.GetGuttural("PIPPI_Hurra_0"),
			Guttural.GetGuttural("PIPPI_Jippie")
		};
		chewSound = Guttural.GetGuttural("PIPPI_Smask_4");
	}
	public override bool Drink(ContainerGrabby grabby)
	{
		// StopSpeaking sets Idle, so it runs only when she is free to take it: none is taken while she eats.
		if(consumerState == ConsumerState.Idle) StopSpeaking();
		return base.Drink(grabby);
	}
	public override IEnumerator ReactToDrink(LiquidType liquidType)
	{
		// While Reacting, Eat and Drink do not call StopSpeaking.
		consumerState = ConsumerState.Reacting;
		string reactionAnim = null;
		AudioClip reactionSound = null;
		
		Debug.Log(liquidType);
		if(liquidType == LiquidType.Coffee)
		{
			reactionAnim = deliciousAnim;
		}
		else
		{
			reactionAnim = happyAnim;
		}
		reactionSound = RandomGoodTastingSound();

		GameController.PlaySound(reactionSound);
		// She stays Reacting for the length that PlayAnimation returns.
		yield return new WaitForSeconds(PlayAnimation(reactionAnim));
		consumerState = ConsumerState.Idle;
	}
	public override bool Eat(Grabby grabby, TeaPartyController tpc)
	{
		// StopSpeaking sets Idle, so it runs only when she is free to take it: none is taken while she eats.
		if(consumerState == ConsumerState.Idle) StopSpeaking();
		return base.Eat(grabby, tpc);
	}
	public override IEnumerator ReactToBakery(BakeryGrabby grabby, TeaPartyController tpc)
	{
		consumerState = ConsumerState.Reacting;
		Debug.Log("eating: " + grabby.consumable + "\nrecepie: " + grabby.recepie);
		
		string reactionAnim = null;
		AudioClip reactionSound = null;
		if(IsEnjoyable(grabby.consumable))
		{
			reactionAnim = RandomEnjoyAnimationString();
			reactionSound = RandomGoodTastingSound();
		}
		else
		{
			if(grabby.consumable.spicy > MAX_ACCEPTABLE_SPICY)
			{
				reactionAnim = hotAnim;
			}
			else
			{
				reactionAnim = disgustingAnim;
			}
			reactionSound = RandomBadTastingSound();
		}
		GameController.PlaySound(reactionSound);
		yield return new WaitForSeconds(PlayAnimation(reactionAnim));
		// The string form is needed so that StopSpeaking can stop this routine by name.
		StartCoroutine("PippiReactionCommentRoutine", grabby.consumable);
		// Idle is set while the comment still plays, so a new Eat or Drink can cut it off through
		// StopSpeaking.
		consumerState = ConsumerState.Idle;
		
		// Called only after the reaction animation has ended.
		tpc.ReducePlateContentCount(grabby);
	}
	private IEnumerator PippiReactionCommentRoutine(Consumable consumable)
	{
		AudioClip clip = ReactionaryComment(consumable);
		if(clip != null){
			yield return new WaitForSeconds(PlayClip(clip));
		} else {
			// With no comment, it waits one frame before setting Idle.
			yield return null;
		}
		consumerState = ConsumerState.Idle;
	}
	private string RandomEnjoyAnimationString()
	{
		// Range(0,2) on ints returns 0 or 1, so each animation is picked about half the time.
		return Random.Range(0, 2) > 0 ? happyAnim : deliciousAnim;
	}
	public bool IsEnjoyable(Consumable consumable)
	{
		// Candy and pancakes pass whatever their values. Anything else must be within all six
		// limits; for example, sweet 65 passes and 66 fails.
		return (consumable.type == ConsumableType.candy ||
		        consumable.type == ConsumableType.pancake||
		        (consumable.spicy <= MAX_ACCEPTABLE_SPICY && consumable.salty <= MAX_ACCEPTABLE_SALT &&
		        consumable.sweet <= MAX_ACCEPTABLE_SWEET && consumable.extreme <= MAX_ACCEPTABLE_EXTREME &&
		        consumable.discusting <= MAX_ACCEPTABLE_DISGUSTING && consumable.vegetable <= MAX_ACCEPTABLE_VEGETABLE));
	}
	public void OutOfStuffSpeech()
	{
		StartCoroutine("OutOfStuffSpeechRoutine");
	}
	private IEnumerator OutOfStuffSpeechRoutine()
	{
		yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_04")));
		consumerState = ConsumerState.Idle;
	}
	public void StartIntro(TeaPartyController tpc)
	{
		StartCoroutine("IntroRoutine", tpc);
	}
	public void StopSpeaking()
	{
		GameController.StopSound();
		// StopCoroutine with a name stops only routines started by that name, which is why every
		// routine here is started through a string.
		StopCoroutine("IntroRoutine");
		StopCoroutine("TalkRoutine");
		StopCoroutine("InstructingRoutine");
		StopCoroutine("PippiReactionCommentRoutine");
		StopCoroutine("EmptyPlateSpeechRoutine");
		StopCoroutine("OutOfStuffSpeechRoutine");
		mouthObject.GetComponent<exSpriteAnimation>().Stop();
		// Leaves the mouth on its first frame rather than mid-animation.
		mouthObject.GetComponent<exSpriteAnimation>().SetFrame("SpeakSprite",0);
		consumerState = ConsumerState.Idle;
	}
	public void StartIntructing()
	{
		StartCoroutine("InstructingRoutine");
	}
	private IEnumerator InstructingRoutine()
	{
		yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_03")));
		consumerState = ConsumerState.Idle;
	}
	public void StartEmptyPlateSpeech()
	{
		StartCoroutine("EmptyPlateSpeechRoutine");
	}
	private IEnumerator EmptyPlateSpeechRoutine()
	{
		// Plays the same clip as OutOfStuffSpeechRoutine, only half a second later.
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_04")));
		consumerState = ConsumerState.Idle;
	}
	private IEnumerator IntroRoutine(TeaPartyController tpc)
	{
		yield return new WaitForSeconds(1.5f);
		// The special-day checks run in order, so only one intro clip plays.
		if(Settings.IsChristmasDay())
		{
			yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_01")));
		}
		else if(Settings.IsBirthday())
		{
			yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_02")));
		}
		else
		{
			// Waits one second less than the clip, so the cover opens while the last second is
			// still playing.
			yield return new WaitForSeconds(PlayClip(Localizer.GetSound("019_00")) - 1);
		}
		consumerState = ConsumerState.Idle;
		tpc.OpenCover();
	}
	private IEnumerator TalkRoutine(float waitTime)
	{
		mouthObject.GetComponent<exSpriteAnimation>().Play("SpeakSprite");
		yield return new WaitForSeconds(waitTime);
		mouthObject.GetComponent<exSpriteAnimation>().Stop();
		mouthObject.GetComponent<exSpriteAnimation>().SetFrame("SpeakSprite",0);
	}
	public float PlayClip(AudioClip clip)
	{
		GameController.PlaySoundInterruptable(clip);
		
		// TalkRoutine animates the mouth for exactly the clip's length, and starting it by name
		// lets StopSpeaking cancel it.
		StartCoroutine("TalkRoutine", clip.length);
		return clip.length;
	}
	private void OnDestroy()
	{
		// Cuts any speech still playing when her object is destroyed.
		GameController.StopSound();
	}
}

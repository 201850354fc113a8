/*
 * Owns a pool of AudioSources and the record state for the jam scene. Awake adds a JamPattern,
 * finds the timeline parts, gives HerrN a box collider and an animation system, and creates the
 * channels. In each Update, a mouse or touch press on HerrN toggles record and the character
 * animations, finished channels are emptied, and Space swaps in a fresh pattern. LateUpdate then
 * moves the timeline indicator and drives HerrN's animations once per new row. The Play methods
 * each take a free channel, and recorded plays animate the matching JamInstrument.
 */
using UnityEngine;
using System.Collections;

public class JamSoundSystem : MonoBehaviour {
	
	public int amountOfChannels=16;
	private AudioSource[] channels;
	private JamPattern currentPattern;
	public bool record=false;
	public GameObject herrN;
    public AudioClip beatClap;
    public AudioClip beatTick;
	GameObject myGameObject;
    GameObject timeLineIndicator;
    GameObject timeLineLength;
    /// <summary>
    /// Filled by AddInstrument; JamInstrumentToBeat searches it by clip.
    /// </summary>
    public ArrayList instruments;
    /// <summary>
    /// Starts at a value no row index reaches, so the first row seen in UpdateJamMetronom counts as
    /// new.
    /// </summary>
    private int lastRow = 7777;
	/// <summary>
	/// Set on a HerrN toggle and cleared only in a frame with no touches and no mouse button held,
	/// so one press toggles once.
	/// </summary>
	private bool clicklean=false;
	
	private void Awake () 
	{
		myGameObject=gameObject;
		SetupScriptReferences();	
  	}
  	
	private void SetupScriptReferences()
	{
		// JamPattern.Awake runs inside this AddComponent call and looks up JamSoundSystem on the
		// main camera, so that lookup finds this instance only when this script is on the main
		// camera.
		currentPattern = myGameObject.AddComponent<JamPattern>();
        timeLineIndicator = GameObject.Find("TimeLineComponent").transform.FindChild("Indicator").gameObject;
        timeLineLength = GameObject.Find("TimeLineComponent").transform.FindChild("TimeLine").GetChild(0).gameObject;
        SetupTimeLine();
		herrN=GameObject.Find("HerrN");
		SetupHerrn();
		SetupChannels();
	}

	private void SetupTimeLine()
	{

        Vector3 tempPos = timeLineIndicator.transform.position;
        // Parks the indicator at the bar's right end until recording moves it.
        tempPos.x = timeLineLength.renderer.bounds.max.x;
        timeLineIndicator.transform.position = tempPos;
	}

    private void SetTimeLineIndicator(int row, int rowLength)
    {

        // Fraction of the loop played: row 8 of 32 gives 0.25, which places the indicator a
        // quarter of the way along the bar.
        float percentage = (float)row / rowLength;

        //Jag ritar upp lite å tål här i löparsedeln:
        //bounds.min.x--------------------100%(bounds.max.x - bounds.min.x) ------------bounds.min.x + ((bounds.max.x - bounds.min.x) * procentangivelse);

        float sizeInPixels = timeLineLength.renderer.bounds.max.x - timeLineLength.renderer.bounds.min.x;
        Vector3 tempPos = timeLineIndicator.transform.position;
        tempPos.x = timeLineLength.renderer.bounds.min.x + sizeInPixels * percentage;
        timeLineIndicator.transform.position = tempPos;
    }

	private void SetupChannels()
	{
		channels=new AudioSource[amountOfChannels];
		for(int i=0;i<amountOfChannels;i++)
		{
			channels[i]=myGameObject.AddComponent<AudioSource>();
		}
	}

    public void AddInstrument(JamInstrument ji)
    {
        if (instruments == null)
            instruments = new ArrayList();
        instruments.Add(ji);
    }
	
	public void AddInstrumentToPattern(AudioClip instrument)
	{
		currentPattern.AddInstrumentToPatern(instrument);
	}

	private void SetupHerrn()
	{
		// The old collider is removed at once, so the new BoxCollider is the one raycasts hit; its
		// size is in HerrN's local space.
		if(herrN.GetComponent<Collider>()!=null)DestroyImmediate(herrN.GetComponent<Collider>());
		BoxCollider bC=herrN.AddComponent<BoxCollider>();
		bC.size=new Vector3(150,150,150);
		herrN.AddComponent<JamHerrNAnimationSystem>();
	}

	public void PlaySound(AudioClip instrument)
	{
		// While recording, each call takes the first idle, empty channel, even if the clip already
		// plays elsewhere, and animates the instrument; with no free channel the sound is dropped.
		if(record)
		{
			for(int i=0;i<channels.Length;i++)
			{
				if(!channels[i].isPlaying && channels[i].clip==null)
				{
					channels[i].clip=instrument;
					channels[i].Play();
                    JamInstrumentToBeat(instrument);
					break;
				}
			}
		}
		else
		if(instrument!=null)
		{
			// Outside recording, a clip already on a channel restarts there instead of taking a
			// second channel, so quick taps don't layer the same sound.
			bool instrumentOnChannel=false;
			for(int i=0;i<channels.Length;i++)
			{
				if(channels[i].clip!=null&&channels[i].clip==instrument)
				{
					channels[i].Stop();
					channels[i].Play();
					instrumentOnChannel=true;
					break;
				}
			}
			if(!instrumentOnChannel)
			for(int i=0;i<channels.Length;i++)
			{
				if(!channels[i].isPlaying && channels[i].clip==null)
				{
					channels[i].clip=instrument;
					channels[i].Play();
					break;
				}
			}
		}
	}

	public void PlayPatternInstrumentDurringFreeJam(AudioClip instrument)
	{
		for(int i=0;i<channels.Length;i++)
		{
			if(!channels[i].isPlaying && channels[i].clip==null)
			{
				channels[i].clip=instrument;
				channels[i].Play();
                JamInstrumentToBeat(instrument);
                break;
			}
		}
	}

    /// <summary>
    /// Animates the first registered instrument whose clip matches; AddInstrument must have run at
    /// least once, or instruments is null here.
    /// </summary>
    private void JamInstrumentToBeat(AudioClip instrument)
    {
        for (int i = 0; i < instruments.Count;i++)
        {
            JamInstrument ji = (JamInstrument)instruments[i];
            if (ji.instrument == instrument)
            {
                ji.PlayInstrumentAnimation();
            	break;
			}
        }

    }
	
	public void PlaySoundWithDelay(AudioClip instrument,float delay)
	{
		if(instrument==null)return;
		for(int i=0;i<channels.Length;i++)
		{
			if(!channels[i].isPlaying && channels[i].clip==null)
			{
				channels[i].clip=instrument;
				ulong timeDelay=(ulong)((44100*delay)*(-1));
				channels[i].Play(timeDelay);
				break;
			}
		}
	}

	public void Reset()
	{
		// Discards every recorded row and restarts at row 0 with a freshly built pattern.
		DestroyImmediate(myGameObject.GetComponent<JamPattern>());
		currentPattern = myGameObject.AddComponent<JamPattern>();
	}
	
	private void Update()
	{
		// The mouse path runs only when there are no touches, so the two input paths never both
		// run in one frame.
		if(Input.touchCount==0)
		{
			if(Input.GetMouseButton(0))
			{
				RaycastHit hit;
					if(!clicklean && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,1000))
					{
						if(hit.collider.gameObject==herrN)
						{
							GameObject.Find("JamIntroTalk").GetComponent<JamIntroTalk>().Stop();
						clicklean=true;
						record=!record;
						if(record)
							AnimateCharacterHeads();
						else
							StopAnimateCharacterHeads();
					}
				}
			}
			else
			{
					clicklean=false;
			}
		}
		else
		{
			foreach(Touch t in Input.touches)
			{
				RaycastHit hit;
				if(!clicklean && Physics.Raycast(Camera.main.ScreenPointToRay(t.position),out hit,1000))
				{
					if(hit.collider.gameObject==herrN)
					{
						GameObject.Find("JamIntroTalk").GetComponent<JamIntroTalk>().Stop();
						clicklean=true;
						record=!record;
						if(record)
							AnimateCharacterHeads();
						else
							StopAnimateCharacterHeads();
					}
				}
			}
		}
		// The Play methods look for a channel with a null clip, so clearing finished channels here
		// is what frees them again.
		CleanChannels();
		DebInpt();
	}

	private void AnimateCharacterHeads()
	{
		GameObject.Find("Pippi").transform.FindChild("Body").gameObject.animation.Play();
		GameObject.Find("Tommy").transform.FindChild("Body").gameObject.animation.Play();
		GameObject.Find("Annika").transform.FindChild("Body").gameObject.animation.Play();
		GameObject.Find("Instruments").transform.FindChild("LillaGHead").gameObject.animation.Play("LillaGGunga");
	}

	private void StopAnimateCharacterHeads()
	{
		GameObject.Find("Pippi").transform.FindChild("Body").gameObject.animation.Stop();
		GameObject.Find("Tommy").transform.FindChild("Body").gameObject.animation.Stop();
		GameObject.Find("Annika").transform.FindChild("Body").gameObject.animation.Stop();
		GameObject.Find("Instruments").transform.FindChild("LillaGHead").gameObject.animation.Stop();
	}
	
	private void DebInpt()
	{
		
		if(Input.GetKeyDown(KeyCode.Space))
		{
			Reset();
		}
	}
	
	private void LateUpdate()
	{
		UpdateJamMetronom();
	}

	private void UpdateJamMetronom()
	{
		if(record)
		{
            // The metronome array's length is the pattern's row count, 32.
            SetTimeLineIndicator(currentPattern.GetCurrentRow(), currentPattern.metronom.Length);
            if (currentPattern.GetCurrentRow() != lastRow)
            {
                lastRow = currentPattern.GetCurrentRow();
                herrN.GetComponent<JamHerrNAnimationSystem>().PlayArmAnimation("HerrNBody");
                if (currentPattern.metronom[lastRow][0] != null)
				{
				}
				if (currentPattern.metronom[lastRow][1] != null)
				{
				}
                herrN.GetComponent<JamHerrNAnimationSystem>().PLayLegStomp();
                // Claps on rows 0, 4, 8 and so on, the rows where JamPattern places beatClap with
                // tickSpeed 4.
                if (lastRow % 4 == 0)
                {
                    herrN.GetComponent<JamHerrNAnimationSystem>().PlayArmClap();
                }
                if (lastRow % 4 == 0)
                {
                }
            }
            else
            {
            }
        }
	}
	
	private void IndicateTempo()
	{
			herrN.renderer.material.color=Color.white;
	}
	
	private void CleanChannels()
	{
		for(int i=0;i<channels.Length;i++)
		{
			if(!channels[i].isPlaying)
			{
				channels[i].clip=null;
			}
		}
	}

}

/*
 * Holds a looping grid of audio clips, rows by channels, and steps through it at a fixed tempo.
 * Each LateUpdate adds frame time, and once a tick's worth has passed it acts on the current row,
 * then advances and wraps the row. While recording, the row's clips and metronome clips play
 * through JamSoundSystem. Otherwise the row's recorded clips go to the free-jam path.
 * AddInstrumentToPatern writes into the grid and plays the clip at once.
 */
using UnityEngine;

public class JamPattern : MonoBehaviour{
	public int channels=16;
	private int rows=32;
	private int tickSpeed=4;
	private int tempoBpm=60;
	private JamSoundSystem jamSoundSystem;
	private AudioClip[][] pattern;
	public AudioClip[][] metronom;
	private int currentRow;
	private float tempoTick;
	private float tempo;
	private AudioClip beatTick;
	private AudioClip beatClap;
	
	private void Awake()
	{  
		SetupScriptRefenreces();
		Debug.Log("bpm: "+tempoBpm+" tempo: "+tempo+" Time: "+(tempo*rows));
	}
	private void SetupScriptRefenreces()
	{
		// Tick length in seconds: 60/60 bpm is 1 s per beat, divided by 4 ticks is 0.25 s, so the
		// 32 rows loop every 8 s.
		tempo=(60f/tempoBpm)/tickSpeed;
		jamSoundSystem=Camera.main.gameObject.GetComponent<JamSoundSystem>();
		pattern=new AudioClip[rows][];
		metronom=new AudioClip[rows][];
		
		for(int i=0;i<rows;i++)
		{
			pattern[i]=new AudioClip[channels];
		}
		
		beatClap=jamSoundSystem.beatClap;
		beatTick=jamSoundSystem.beatTick;
		
		// Puts beatClap in slot 1 of every tickSpeed-th row. With tickSpeed 4 the counter runs
		// 0,1,2,3,0, so rows 0, 4, 8 and so on get the clap; slot 0 is left null in every row.
		int tickCount=0;
		for(int i=0;i<rows;i++)
		{
			metronom[i]=new AudioClip[2];
			if(tickCount==0)
			{
				metronom[i][1]=beatClap;
				tickCount++;
			}
			else if(tickCount==tickSpeed-1)
				tickCount=0;
			else
				tickCount++;
		}
	}
	
	public int GetCurrentRow() 
	{
		return currentRow;
	}
	public float GetTempo() 
	{
		return this.tempo;
	}
	
	public int GetRows() 
	{
		return this.rows;
	}
	
	/// <summary>
	/// Records the clip into the row that just played, since currentRow has already advanced past
	/// it. The last row is used when currentRow has wrapped to 0.
	/// </summary>
	public void AddInstrumentToPatern(AudioClip instrument)
	{
		bool instrumentIsAlreadyOnPattern=false;
		int justAddedRow=currentRow-1;
		if(justAddedRow<0)justAddedRow=rows-1;
		for(int i=0;i<channels;i++)
		{
			// Skips the add when this clip is already in the row, so repeated taps within one row
			// leave a single entry.
			if(pattern[justAddedRow][i]!=null && pattern[justAddedRow][i]==instrument)
			{
				instrumentIsAlreadyOnPattern=true;
				break;
			}
		}
		if(!instrumentIsAlreadyOnPattern)
			for(int i=0;i<channels;i++)
			{
				// Takes the first empty channel; when all are full the clip is not recorded but is
				// still played below.
				if(pattern[justAddedRow][i]==null)
				{
					pattern[justAddedRow][i]=instrument;
					break;
				}
			}   
		
		jamSoundSystem.PlaySound(instrument);
	}
	
	private void LateUpdate()
	{
		// Rows tick in free jam too, where TickPattern plays the recorded clips.
		TickPattern();
	}
	
	private void TickPattern()
	{
		// At most one row advances per frame, and tempoTick resets to 0 instead of carrying over
		// the excess, so each row lasts at least tempo seconds.
		if(tempoTick >= tempo)
		{
			tempoTick=0;
			if(jamSoundSystem.record)
				PlayRow();
			else
				TickRowsDurringFreeJam();
			currentRow++;
			if(currentRow == rows)
			{
				currentRow=0;
			}
		}
		else
			;
		// Added after the check, so this frame's time counts toward the next tick.
		tempoTick+=Time.deltaTime;
	}
	private void PlayRowWithDelay(float delay)
	{
		for(int i=0;i<channels;i++)
		{
			if(pattern[currentRow][i] != null)
			{
				jamSoundSystem.PlaySoundWithDelay(pattern[currentRow][i], delay);
			}
		}
		jamSoundSystem.PlaySoundWithDelay(metronom[currentRow][0],delay);
		jamSoundSystem.PlaySoundWithDelay(metronom[currentRow][1],delay);
	}
	
	void PlayRow()
	{
		for(int i=0;i<channels;i++)
		{
			if(pattern[currentRow][i] != null)
			{
				jamSoundSystem.PlaySound(pattern[currentRow][i]);
			}
		}
		jamSoundSystem.PlaySound(metronom[currentRow][0]);
		jamSoundSystem.PlaySound(metronom[currentRow][1]);
	}   
	
	void TickRowsDurringFreeJam()
	{
		for(int i=0;i<channels;i++)
		{
			if(pattern[currentRow][i] != null)
			{
				jamSoundSystem.PlayPatternInstrumentDurringFreeJam(pattern[currentRow][i]);
			}
		}
	}
}

/*
 * Colors the present's paper or its bows from a row of swatches, where touching swatches[i]
 * applies colors[i]. A separate button toggles which shader color slot of the paper gets painted,
 * _Color1 or _Color3, and swaps its own sprite to match. Which target receives a color depends on
 * Bday_GameControl's current state, read at the moment of the touch.
 */
using UnityEngine;

public class Bday_ColorPicker : MonoBehaviour {
	
	public Color[] colors;
	public GameObject[] swatches;
	public GameObject colorPropertyButton;
	
	private Bday_Present present;
	private Bday_Bows bowsManager;
	private Bday_GameControl gameControl;
	
	private string colorProperty = "_Color1";
	private bool color1 = true;

	private AudioClip[] paintBlob;
	private AudioClip buttonSound;
	
	// Use this for initialization
	void Start () {
		TouchManager.Instance.BeganTouchEvent += OnTouch;
		present = GameObject.Find("BirthdayPresent").GetComponent<Bday_Present>();
		bowsManager = GameObject.Find("_Bows").GetComponent<Bday_Bows>();
		gameControl = GameObject.Find("ModeButtons").GetComponent<Bday_GameControl>();

		paintBlob = new AudioClip[3];
		paintBlob[0] = (AudioClip)Resources.Load("UnlocalizedSounds/Effects/Plums_valja_farg_1");
		paintBlob[1] = (AudioClip)Resources.Load("UnlocalizedSounds/Effects/Plums_valja_farg_2");
		paintBlob[2] = (AudioClip)Resources.Load("UnlocalizedSounds/Effects/Plums_valja_farg_3");
		buttonSound = (AudioClip)Resources.Load("UnlocalizedSounds/Effects/Knapp_2");
	}
	
	public void ShowColorPropertyButton(bool show) {
		colorPropertyButton.active = show;
	}
	
	public void Show(bool show) {
		foreach(GameObject swatch in swatches) {
			swatch.active = show;	
		}
	}
	public void OnTouch(GenericTouch[] genericTouches) {
		foreach(GenericTouch touch in genericTouches) {
			if(touch.phase == TouchPhase.Began) {
				GameObject objHit = RaycastMagic.Instance.RaycastScene(touch);
			   	// The property button is checked first; any other hit is looked up among the
			   	// swatches and ignored if it is none of them.
			   	if(objHit == colorPropertyButton) {
					AudioSource.PlayClipAtPoint(buttonSound, Vector3.zero);
					iTween.PunchScale(colorPropertyButton, new Vector3(-0.15f, -0.15f, 0f), 0.75f);
					SwitchColorProperty();
				}
				else {
					int swatchIndex = GetColorSwatchIndex(objHit);	
					if(swatchIndex >= 0) {
						// The int overload of Random.Range excludes 30, so 0..29 divided by 10
						// gives 0, 1 or 2, e.g. 27 / 10 = 2, always a valid index into the three
						// paintBlob clips.
						int blobIndex = UnityEngine.Random.Range(0,30) / 10;
						AudioSource.PlayClipAtPoint(paintBlob[blobIndex], Vector3.zero);
						iTween.PunchScale(swatches[swatchIndex], new Vector3(0.25f, 0.25f, 0f), 0.75f);
						// In the wrapping state the color goes into the selected shader slot of
						// the present's paper; in any other state it goes to the bows manager, and
						// colorProperty plays no part.
						if(gameControl.GetGameState() == BdayGameState.ChooseWrapping)
							present.SetPaperColor(colorProperty, colors[swatchIndex]);
						else 
							bowsManager.SetBowColor(colors[swatchIndex]);
						return;
					}
				}
			}
		}
	}
	
		private int GetColorSwatchIndex(GameObject obj) {
		for(int i = 0; i < swatches.Length; i++) {
			if(swatches[i] == obj) {
				return i;	
			}	
		}	
		return -1;
	}
	
	void OnDestroy() {
		TouchManager.Instance.BeganTouchEvent -= OnTouch;
	}
	
	private void SwitchColorProperty() {
		// color1 true pairs _Color1 with the ButtonMot sprite, false pairs _Color3 with ButtonBG;
		// each press flips between the two.
		color1 = !color1;
				
		string textureName = string.Empty;
		if(color1) {
			colorProperty = "_Color1";
			textureName = "ButtonMot";	
		}
		else  {
			colorProperty = "_Color3";
			textureName = "ButtonBG"; 
	    }	
		exSprite exSpr = colorPropertyButton.GetComponent<exSprite>();
		int texIndex = exSpr.atlas.GetIndexByName(textureName);
		exSpr.SetSprite(exSpr.atlas, texIndex, false);
	}
}

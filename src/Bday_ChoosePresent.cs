/*
 * When a touch begins on one of the listed presents, the birthday present takes on that present's
 * toy sprite and the matching sound plays.
 */
using UnityEngine;

public class Bday_ChoosePresent : MonoBehaviour {
	
	public GameObject[] presents;
	
	Bday_Present bdayPresent;
	
	AudioClip[] presentsSfx;
	
	// Use this for initialization
	void Start () {
		// Needs an object named "BirthdayPresent" with a Bday_Present component when Start runs.
		bdayPresent = GameObject.Find("BirthdayPresent").GetComponent<Bday_Present>();
	
		LoadSounds();
		
		TouchManager.Instance.BeganTouchEvent += new TouchManager.BeganTouchEventHandler(OnTouch);
	}
	
	public void Enable(bool enable) {
		
		foreach(GameObject present in presents) {
			present.SetActiveRecursively(enable);
		}
	}
	
	public void OnTouch(GenericTouch[] genericTouches) {
		
		foreach(GenericTouch genericTouch in genericTouches) {
			
			if (genericTouch.phase == TouchPhase.Began) {
				GameObject hitObject = RaycastMagic.Instance.RaycastScene(genericTouch);
				
				int index = GetPresentIndex(hitObject);
				if (index >= 0) {
					// The toy number comes from the present's name and the index from its place in
					// the array; both go to the birthday present.
					bdayPresent.SetToySprite(GetPresentNumber(index), index);
					AudioSource.PlayClipAtPoint(presentsSfx[index], Vector3.zero);
					// Only the first matched present in a touch batch is handled.
					break;
				}
			}
		}
	}
	
	private int GetPresentIndex(GameObject presentObject) {
		for (int i = 0; i < presents.Length; i++) {
			if (presents[i] == presentObject) {
				return i;
			}
		}
		return -1;
	}
	
	private int GetPresentNumber(int index) {
		string s = presents[index].name;
		// Only the last character of the name is read, so "Present3" gives 3. The name must end in
		// a digit or int.Parse throws.
		s = s.Substring(s.Length - 1, 1);
		
		return int.Parse(s);
	}
	
	private void LoadSounds() {
		// Sounds are matched to presents by array position, so presents must be ordered to fit
		// these five clips.
		presentsSfx = new AudioClip[5];
		presentsSfx[0] = SFX.GetSFX("UnlocalizedSounds/Effects/Rocking_horse");
		presentsSfx[1] = SFX.GetSFX("UnlocalizedSounds/Effects/Gift_music_box");
		presentsSfx[2] = SFX.GetSFX("UnlocalizedSounds/Effects/Gift_wood_pecker");
		presentsSfx[3] = SFX.GetSFX("UnlocalizedSounds/Effects/China_doll");
		presentsSfx[4] = SFX.GetSFX("UnlocalizedSounds/Effects/Gift_doll_squeek");
		
	}
	
	public AudioClip GetPresentSound(int index) {
		return presentsSfx[index];
	}
	
	private void OnDestroy() {
		TouchManager.Instance.BeganTouchEvent -= new TouchManager.BeganTouchEventHandler(OnTouch);
	}
}

/*
 * Builds the bubble instrument scene. A sound manager holds six short notes and five two-second
 * blowing clips, and Pippi's head is animated. Five keys each have ten textures, and the
 * Instrument component gets the bubble asset, a container holding a 1 by 1 clickable bubble.
 */
using UnityEngine;

namespace Host
{
	// The bubble instrument: five colour keys blow bubbles, and a popped bubble plays the next note.
	public static class Instrument
	{
		public static void Create()
		{
			GameObject cam = Hub.Camera();
			cam.Add<GeneralSoundPlayer>();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			GameObject sounds = Build.Obj("soundManager");
			sounds.Add<SoundManager>(m =>
			{
				// There are six note clips of half a second, and five continuous clips of two
				// seconds, one for each of the five keys.
				m.sounds = new AudioClip[6];
				for (int i = 0; i < 6; i++) m.sounds[i] = Build.Clip("Note" + i, 0.5f);
				m.continuousSounds = new AudioClip[5];
				for (int i = 0; i < 5; i++) m.continuousSounds[i] = Build.Clip("Blow" + i, 2f);
			});
			GameObject head = Build.Obj("PippiHeadPivot", null, -300, 150, 0);
			head.Anim("PippiSpeak", "PippiBack");
			Build.Sprite("pippiHead", head, 0, 0, 0, 120, 120, "PippiHead1", "PippiHead2");
			Build.Obj("BubblePippi").Add<BubblePippi>();
			GameObject prefab = UnityHost.Asset(() =>
			{
				GameObject container = Build.Obj("BubbleContainer", null, -200, 100, 0);
				container.Add<BubbleContainer>();
				// global:: picks the Bubble component. The bubble gets two textures and two pop
				// textures.
				Hub.Clickable("Bubble", container, 0, 0, 1, 1).Add<global::Bubble>(b =>
				{
					b.textures = new Texture[] { new Texture2D(8, 8), new Texture2D(8, 8) };
					b.popTextures = new Texture[] { new Texture2D(8, 8), new Texture2D(8, 8) };
				});
				return container;
			});
			GameObject instrument = Build.Obj("Instrument", null, 0, -280, 0);
			for (int i = 0; i < 5; i++)
			{
				GameObject key = Hub.Clickable("Button" + i, instrument, -300 + i * 150, 0, 120, 80);
				// Each key gets ten textures of 8 by 8.
				key.Add<global::Button>(b => { b.textures = new Texture[10]; for (int t = 0; t < 10; t++) b.textures[t] = new Texture2D(8, 8); });
			}
			instrument.Add<global::Instrument>(n => n.bubblePrefab = prefab);
		}
	}
}

/*
 * Builds the Christmas tree scene and the present hunt. Every decoration uses one atlas holding
 * all decoration sprite names, computed once into a static array. Each box gets its own decoration
 * asset typed by that box's type. Tree is public so the tree can be built alone; Create calls it
 * and adds the collider, drag dropper, boxes, a free Top1 decoration and the hunt with its two
 * present assets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	// The Christmas tree: decorations are dragged from their boxes onto the tree, and the tree is saved.
	public static class ChristmasTree
	{
		/// <summary>
		/// The array holds 8 balls, 2 candles, 11 classic and 11 cookie names interleaved
		/// (classic1, cookie1, classic2, …), 14 specials, 4 glitters and 6 tops, 56 in all.
		/// </summary>
		static readonly string[] Sprites = Names();

		static string[] Names()
		{
			List<string> n = new List<string>();
			for (int i = 1; i <= 8; i++) n.Add("ball0" + i);
			for (int i = 1; i <= 2; i++) n.Add("candle0" + i);
			for (int i = 1; i <= 11; i++) { n.Add("classic" + i); n.Add("cookie" + i); }
			for (int i = 1; i <= 14; i++) n.Add("special" + i);
			for (int i = 1; i <= 4; i++) n.Add("glitter0" + i);
			for (int i = 1; i <= 6; i++) n.Add("Top" + i);
			return n.ToArray();
		}

		static GameObject Decoration(string name, DecorationType type)
		{
			// Every decoration starts on element 0, ball01, whatever its type.
			GameObject d = Build.Sprite(name, null, 0, 0, 0, 40, 40, Sprites);
			d.Add<Decoration>(x => x.decorationType = type);
			return d;
		}

		// The tree with the decorations it loads; the living room shows it as the ChristmasTree resource.
		public static GameObject Tree()
		{
			GameObject tree = Build.Sprite("ChristmasTree", null, 0, 0, 10, 400, 600);
			// global:: is needed because this static class is itself named ChristmasTree. Without
			// it, the component type would resolve to this class.
			tree.Add<global::ChristmasTree>(t => t.emptyDecorationPrefab = UnityHost.Asset(() => Decoration("Decoration", DecorationType.Ball)));
			return tree;
		}

		public static void Create()
		{
			Hub.Camera().Add<CT_PippiSpeeches>();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			Tree();
			// The collider sits behind the tree sprite (z 20 against 10) and is 20 units smaller
			// on each side: 360 by 560 against 400 by 600.
			Hub.Clickable("TreeCollider", null, 0, 0, 360, 560, 20);
			Build.Obj("DragDropper").Add<DragDropper>();
			float x = -420;
			foreach (DecorationType type in new[] { DecorationType.Ball, DecorationType.Candle, DecorationType.Classic, DecorationType.Cookie, DecorationType.Glitter, DecorationType.Special })
			{
				// The copy gives each box's asset builder its own type to capture, whatever the
				// compiler's foreach capture rules.
				DecorationType t = type;
				// The boxes are named from the type, such as BallBox, and step 100 apart from x
				// -420 to 80.
				GameObject box = Hub.Clickable(type + "Box", null, x, -330, 90, 80);
				box.Add<DecorationBox>(b => b.decorationPrefab = UnityHost.Asset(() => Decoration(t.ToString(), t)));
				x += 100;
			}
			Decoration("Top1", DecorationType.Top1).transform.position = new Vector3(400, 250, -1);
			// The Christmas present hunt starts here and goes on in the rooms.
			GameObject hunt = Build.Obj("PresentHunt", null, 424, -296, -10);
			hunt.Add<AudioSource>(a => a.playOnAwake = false);
			hunt.Add<PresentHunt>(h =>
			{
				h.foundPling = Build.Clip("FoundPling", 0.5f);
				h.paperRustle = Build.Clip("PaperRustle", 0.5f);
				h.christmasPresentPrefab = UnityHost.Asset(() =>
				{
					GameObject p = Build.Sprite("ChristmasPresent", null, 0, 0, -5, 60, 60, "CristmasPresent01", "CristmasPresent02", "CristmasPresent03", "CristmasPresent04", "CristmasPresent05", "CristmasPresent06", "CristmasPresent07", "CristmasPresent08");
					p.Add<ChristmasPresent>();
					return p;
				});
				h.unwrappedPresetPrefab = UnityHost.Asset(() =>
				{
					GameObject u = Build.Sprite("UnwrappedPresent", null, 0, 0, -6, 80, 80, "CristmasItems01", "CristmasItems02", "CristmasItems03", "CristmasItems04", "CristmasItems05");
					u.Anim("Unwrap");
					u.Add<UnwrappedPresent>();
					return u;
				});
			});
		}
	}
}

/*
 * Builds a small InputTest scene with a camera that carries both listeners and two boxed sprites
 * at x -200 and 200. It then checks the order of InputManager and TouchManager events and the
 * draws from RandomPool. Each handler is removed once its commands have run.
 */
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

// The input, touch and random rules that every game rests on.
public class SharedTests
{
	static Session Scene()
	{
		UnityHost.RegisterScene("InputTest", () =>
		{
			GameObject cam = Build.Camera();
			cam.Add<InputListener>();
			cam.Add<TouchListener>();
			Build.Sprite("Left", null, -200, 0).Add<BoxCollider>();
			Build.Sprite("Right", null, 200, 0).Add<BoxCollider>();
		});
		return Play.Load("InputTest");
	}

	[Fact]
	public void PressAndReleaseReachTheHandlerWithTheObjectUnderThePointer()
	{
		Session s = Scene();
		List<string> seen = new List<string>();
		// The handler records the event type and the hit object's name, or "none" when nothing is
		// hit.
		InputManager.MouseEventHandler h = (go, type, button, hit) => seen.Add(type + " " + (go == null ? "none" : go.name));
		InputManager.Instance.ThrowMouseEvent += h;
		s.Do("click Left");
		s.Do("drag Right 512 700");
		InputManager.Instance.ThrowMouseEvent -= h;
		// The drag starts on Right and releases at 512,700, over neither sprite, so the release
		// reports none.
		Assert.Equal(new[] { "IsClicked Left", "IsNotClicked Left", "IsClicked Right", "IsNotClicked none" }, seen);
	}

	[Fact]
	public void ATouchBeginsMovesAndEnds()
	{
		Session s = Scene();
		List<TouchPhase> began = new List<TouchPhase>(), all = new List<TouchPhase>();
		TouchManager.BeganTouchEventHandler b = t => began.Add(t[0].phase);
		TouchManager.GeneralTouchEventHandler g = t => all.Add(t[0].phase);
		TouchManager.Instance.BeganTouchEvent += b;
		TouchManager.Instance.GeneralTouchEvent += g;
		s.Do("touch 100 100");
		// A second touch at the same point counts as Stationary. The move to 150 counts as Moved.
		// Only the first touch reaches the Began handler.
		s.Do("touch 100 100");
		s.Do("touch 150 100");
		s.Do("release");
		s.Do("wait 0.1");
		TouchManager.Instance.BeganTouchEvent -= b;
		TouchManager.Instance.GeneralTouchEvent -= g;
		Assert.Equal(new[] { TouchPhase.Began }, began);
		Assert.Equal(new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Moved, TouchPhase.Ended }, all);
	}

	[Fact]
	public void RandomPoolDrawsEachNumberOnce()
	{
		// With arguments 6 and 1, five draws give 1 to 5 once each in any order, and the sixth
		// draw returns -1.
		RandomPool pool = new RandomPool(6, 1);
		List<int> drawn = new List<int>();
		for (int i = 0; i < 5; i++) drawn.Add(pool.GetRandomNumber());
		drawn.Sort();
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, drawn);
		Assert.Equal(-1, pool.GetRandomNumber());
	}
}

/*
 * Pours batter by holding a touch, fries it, flips it by clicking the pan, moves it to the plate,
 * decorates it and saves it to the inventory, checking the game mode, the toppings and the saved
 * count on the way. The second test fills the inventory directly and checks that the platter stays
 * hidden.
 */
using UnityEngine;
using Xunit;

public class PancakeTests
{
	[Fact]
	public void APouredFriedFlippedAndDecoratedPancakeIsSavedToTheInventory()
	{
		Host.Session s = Play.Load("Pancake", "wait 2", "touch 312 334", "wait 1", "release", "wait 2");
		Assert.Equal(FryingPanState.Frying, FryingPan.instance.state);
		GameObject pancake = Play.Find("angledPancake(Clone)");
		// The poured size must fall between 10 and 50.
		Assert.InRange(pancake.transform.localScale.x, 10f, 50f);
		Color raw = new Color(1f, 0.8784314f, 0.5176471f, 1f);
		// After two seconds of frying the second colour must differ from the raw batter colour.
		Assert.NotEqual(raw, pancake.GetComponent<global::Pancake>().GetMaterialColor("_Color2"));
		// Before a flip the upper side is the first material.
		global::Pancake cake = pancake.GetComponent<global::Pancake>();
		Assert.Equal(cake.root.renderer.materials[0].GetColor("_Color1"), cake.GetMaterialColor("_Color1"));
		s.Do("click FryingPan");
		s.Do("wait 2");
		Assert.True(Play.Find("Plate").renderer.enabled);
		s.Do("click Plate");
		s.Do("wait 3");
		Assert.Equal(PancakeGameMode.DecoratePancake, PancakeGameControl.instance.GetCurrentGameMode());
		Assert.True(Play.Find("SilverPlate").collider.enabled);
		s.Do("click _Icons/BlueberryIcon");
		s.Do("drag _Icons/BlueberryIcon Plate");
		Assert.Equal(1, Play.Find("Toppings").transform.childCount);
		// Cream held still on the plate is one blob beside the one the pointer carried there.
		s.Do("click _Icons/CreamIcon");
		Vector3 plate = Camera.main.WorldToScreenPoint(Play.Find("Plate").transform.position);
		s.Do("touch " + (plate.x + 30) + " " + (plate.y + 20));
		s.Do("wait 0.5");
		s.Do("release");
		// Three toppings: the blueberry, plus two cream blobs from the held touch.
		Assert.Equal(3, Play.Find("Toppings").transform.childCount);
		int pancakes = Inventory.Instance.nrofPancakes;
		s.Do("click SilverPlate");
		s.Do("wait 4");
		// Min caps the expected count at the inventory maximum.
		Assert.Equal(System.Math.Min(pancakes + 1, Inventory.MaxNrofPancakes), Inventory.Instance.nrofPancakes);
		// The saved count is 1 because Load starts from a fresh state.
		Assert.Equal(1, PlayerPrefs.GetInt("VV_Inventory_NrofPancakes"));
		Assert.Equal(0, Play.Find("Toppings").transform.childCount);
		Assert.Null(GameObject.Find("angledPancake(Clone)"));
	}

	[Fact]
	public void AFullInventoryKeepsThePlatterHidden()
	{
		Play.Load("Pancake", "wait 1");
		PancakeInventoryManager inventory = Play.Find("SilverPlate").GetComponent<PancakeInventoryManager>();
		// Twenty additions are meant to reach the limit, which InventoryFull then confirms.
		for (int i = 0; i < 20; i++) inventory.AddPancakeToInventory();
		Assert.True(inventory.InventoryFull());
		// Called directly to run the move to the plate without playing a pancake through.
		PancakeGameControl.instance.OnPannedToPlate();
		Assert.False(Play.Find("SilverPlate").renderer.enabled);
		Assert.False(Play.Find("SilverPlate").collider.enabled);
	}
}

/*
 * A component with public scale, colour, position and movement calls; Start runs
 * SetupScriptReferences once. As written, none of these methods reads or changes any state.
 */
using UnityEngine;

public class JamJammer : MonoBehaviour {
	
	private void Start () {
		SetupScriptReferences();		
	}
	
	private void SetupScriptReferences()
	{
	}

	public void SetFinalDestination(Vector3 destination, float time)
	{
	}

	public void ScaleUpAndDown(float multiple)
	{
	}

	public void ScaleToOriginal()
	{
	}

	public void ColorBackAndForth(Color c)
	{
	}

	public void ColorToOriginal()
	{
	}

	public void PositionBackAndForth(Vector3 position)
	{
	}

	public void PositionToOriginal()
	{
	}

	public void MoveToOriginal()
	{
	}

	public void MoveToFinalDestination()
	{
	}

	public void ScaleSidwaysOriginalDirectly()
	{
	}

	public void ScaleSidewaysDirectly(float multiple)
	{
	}

	public void ScaleVerticalyDirectly(float multiple)
	{
	}

	public void ScaletoOriginalDirectly()
	{
	}

	private void Update () {	
	}

}

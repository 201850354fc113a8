/*
 * SavedStroke keeps only the name of the GameObject it was built from and returns it through
 * GetData. CustomLineVertex holds a position, color and width, with defaults that each constructor
 * partly overrides.
 */
using UnityEngine;
using ex2D;

public class SavedStroke {
	
	private string data = string.Empty;
	
	public SavedStroke(GameObject g)
	{
		data = g.name;
	}
	
	private void PareseStroke(){
	}
	
	public string GetData(){
		return data;
	}
}

// defines a single vertex in a CustomLine 
public class CustomLineVertex {
    public Vector3 position = Vector3.zero;
    public Color color = Color.white;
    public float width = 4.0f;
    public CustomLineVertex(Vector3 position) {
        this.position = position;
    }
	
	public CustomLineVertex(float width) {
		this.width = width;
	}
	
	public CustomLineVertex(){
		
	}
}

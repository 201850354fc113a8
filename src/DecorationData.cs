/*
 * A plain record of one decoration's placement, sprite index and type name, written and read as
 * XML by ChristmasTree. XmlSerializer uses the public parameterless constructor when reading, so
 * its defaults, such as textureIndex -1, remain only for fields missing from the file.
 */
using UnityEngine;

using System.Xml.Serialization;

public class DecorationData  {
	
	public Vector3 position;
	public Vector3 localPosition;
	public Vector3 startPosition;
	public int textureIndex;
	public string decorationTypeName;
    
	public DecorationData() {
		position = Vector3.zero;
		localPosition = Vector3.zero;
		startPosition = Vector3.zero;
		textureIndex = -1;
		decorationTypeName = string.Empty;
	}
	
	public DecorationData(Vector3 pos, Vector3 localPos, Vector3 startPos, int index, string typeName) {
		position = pos;
		localPosition = localPos;
		this.startPosition = startPos;
		textureIndex = index;
		decorationTypeName = typeName;
	}
    
	public override string ToString() {
		string debugString = "DECORATION DATA\n" +
			"Type: " + decorationTypeName + "\n" +
				"Position: " + position.ToString();
		
		return debugString;
	}
}

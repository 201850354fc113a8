/// <summary>
/// Five body-part values, numbered from 0 in listed order.
/// </summary>
public enum AnimateBodyPart {
	LeftArm,
	RightArm,
	FullBody,
	Head,
	Eyes,
}

using UnityEngine;

/// <summary>
/// The round replay button that shows after a fall.
/// </summary>
public class A0016_ReplayButton : GeneralRoundButton {
}

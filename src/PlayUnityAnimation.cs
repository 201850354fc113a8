/*
 * Plays a named clip on this GameObject's Animation component.
 */
using UnityEngine;

public class PlayUnityAnimation : MonoBehaviour 
{
    public void PlayAnimation(string name)
    {
        animation.Play(name);
    }
}

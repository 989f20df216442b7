/*
 * Forwards a press to its Trophy, which handles the collection.
 */
using UnityEngine;

public class TrophyCollider : MonoBehaviour
{
	[SerializeField] private Trophy control;

	public void Pressed()
    {
        control.TrophyCollected();
	}
}

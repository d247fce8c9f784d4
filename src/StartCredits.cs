/*
 * Clicking this object's collider loads the scene named Credits.
 */
using UnityEngine;

[System.Serializable]
public class StartCredits : MonoBehaviour
{
	public void OnMouseDown()
	{
		Application.LoadLevel("Credits");
	}
	public void Main()
	{
	}
}

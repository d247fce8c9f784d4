/*
 * Clicking this object's collider loads the scene named Game.
 */
using UnityEngine;

[System.Serializable]
public class StartPlay : MonoBehaviour
{
	public void OnMouseDown()
	{
		Application.LoadLevel("Game");
	}
	public void Main()
	{
	}
}

using UnityEngine;

/// <summary>
/// The pause panel. Resuming undoes HUDScript.onPausePressed: the game runs again and the fire and gun buttons
/// take touches again.
/// </summary>
public class PauseScript : MonoBehaviour
{
	public void onResumePressed()
	{
		Constant.isGamePaused = false;
		Constant.Current_Scene = Constant.Scenes.Gameplay;
		GameObject.Find("btnFire").transform.collider.enabled = true;
		GameObject.Find("SelectedGun").transform.collider.enabled = true;
		gameObject.SetActive(false);
	}
}

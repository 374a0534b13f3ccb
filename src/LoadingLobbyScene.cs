using UnityEngine;

// StartLoadingScene 에서 터치하면 로비씬을 로드한다
public class LoadingLobbyScene : MonoBehaviour
{
	public void StartLoadScene()
	{
		Application.LoadLevel("LobbyScene");
	}
}

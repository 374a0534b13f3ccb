// Stand-in for the LobbyScene asset and the lobby's popup prefabs.
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildLobbyScene()
	{
		Root<LobbySceneManager>("LobbySceneManager");
		Root<AtlasBoxManager>("AtlasBoxManager");
	}
}

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DataProtocolDuringTransitionScene{ //트랜지션 상태에서 전송시킬 데이터 프로토콜
	public System.Object customObject;
	
}




public class TransitionSceneShared : MonoBehaviour {
	
	//씬의 흐름 종류
	public enum SceneTraceKindOf{
		None=0, //정의안됨
		
		FromLogoToStory, //로고 -> 스토리
		FromStoryToTitle, //스토리 -> 타이틀
		
		FromLogoToTitle_Normal, //타이틀로 들어옴(로고씬을 거쳐서 타이틀로 들어옴, 로고가 생략될수도 있음)
		
		
		FromTitleToLobby_Normal, //타이틀 -> 로비
		FromLobbyToGameScene_NormalMission,//로비 -> 게임으로 들어갈때 평범한 미션을 선택하여 들어가는경우임 : 이유는 오일을 차감해서 보내야함
		FromLobbyToGameScene_PVP, //로비 -> 게임으로 들어갈때 PVP가 있는 미션인경우 
		FromLobbyToGameScene_Tutorial, //로비 -> 게임으로 들어갈때 튜토리얼 던전인경우 (들어갈때 오일를 감소시키지 않음, 첫게임 시도는 무료)
		
		
		FromGameSceneToGameScne_Retry, //게임 -> 게임 재시도
		
		
		
		FromGameSceneToLobby_MissionClear, //게임 -> 로비로 돌아갈때 게임에서의 미션을 클리어해서 돌아가는경우
		FromGameSceneToLobby_GameOver, //게임 -> 로비로 돌아갈때 게임미션을 클리어하지못하고 게임오버돼서 로비로 돌아가는경우
		FromGameSceneToLobby_PVP, //게임 -> 로비로 돌아갈때 PVP 미션을 클리어해서 돌아가는경우
		FromGameSceneToLobby_Tutorial, //게임 -> 로비로 돌아갈때 튜토리얼 미션을 클리어해서 돌아가는경우
		FromGameSceneToLobby_Exit //게임 -> 로비로 돌아갈때 게임을 중단하여 로비로 돌아가는경우 (전표제출상태에서 다시 진입하고 전표를 보고 재도전버튼을 누를경우 이 상태임) : 진입시에 오일을 감소시키지 않음
	}
	
	
		
	//싱글톤 share 객체
	private static TransitionSceneShared single;

	public DataProtocolDuringTransitionScene dataProtocol; //전송될 프로토콜 자료형


	public GlobalConfig.SceneKindOf previousSceneKindOf; //이전씬
	public GlobalConfig.SceneKindOf nextSceneKindOf; //선택된 씬
	public GlobalConfig.SceneKindOf currentSceneKindOf; //현재의 씬
	
	public bool isLoading; //셋팅이 끝나 화면 팝인이 완료될시 false시키며 로딩씬 연출을 멈춘다.
	public SceneTraceKindOf kindOfSceneTrace;
	
	
	private LoadingIronDoor cp_loadingIronDoor;
	
	public static TransitionSceneShared shared(){
		//싱글톤 리턴
		if(!single){
			single = FindObjectOfType(typeof(TransitionSceneShared)) as TransitionSceneShared;
			
		}
		if(!single){
			GameObject container = new GameObject("TransitionSceneShared");
			single = container.AddComponent(typeof(TransitionSceneShared)) as TransitionSceneShared;
			DontDestroyOnLoad(container); //창을 옮길때 없어지지않게
			
			if(single){
				single.init(); //만약 없다면 초기화 해준다.
			}
			
		}else{//존재하고있던 싱글톤이라면
			
			BBDebug.Log("TransitionSceneShared Already ADDED!");
		}
		
		return single;
	}
	
	void init(){
		BBDebug.Log("TransitionSceneShared INIT CALL!");
		dataProtocol = new DataProtocolDuringTransitionScene();	
	}
	
	//씬을 변환시켜준다.
	//후임 씬을 콜해준다. (씬의 이름으로 콜한다)
		
	public void NextSceneGo(GlobalConfig.SceneKindOf _currentScene,GlobalConfig.SceneKindOf _nextScene,SceneTraceKindOf _kindOfSceneTrace){
		
		//각씬에 들어가서 메모리를 아끼기 위해 강제로 메모리 정리
		GC.Collect();
		Resources.UnloadUnusedAssets();
		
		//여기에서 그냥 씬으로 바로 가는게 아니라 중간에 로딩 화면이 뜨도록 한다.
		this.previousSceneKindOf = _currentScene;
		this.nextSceneKindOf = _nextScene;
		this.kindOfSceneTrace = _kindOfSceneTrace;
		
		isLoading = true;
		
		
		//각상황에 맞는 씬의 코루틴을 돌려준다.
		if(previousSceneKindOf == GlobalConfig.SceneKindOf.TitleScene && nextSceneKindOf == GlobalConfig.SceneKindOf.LobbyScene){
			
			GameObject tmpObj = Instantiate(Resources.Load("Prefabs/Loading/LoadingIronDoor/LoadingIronDoor(@)")) as GameObject;
			
			if(tmpObj != null){
				cp_loadingIronDoor = tmpObj.GetComponent<LoadingIronDoor>();
				cp_loadingIronDoor.CloseDoor();
				cp_loadingIronDoor.WhenClosedDoor += delegate() {
					StartCoroutine("FromTitleToLobbyScene");
				};
				
				//문이 다열리면
				cp_loadingIronDoor.WhenOpenedDoor += delegate() {
					Destroy(cp_loadingIronDoor.gameObject);
				};
				
			}
			
			
			
		}
		
		
		if(previousSceneKindOf == GlobalConfig.SceneKindOf.LogoScene && nextSceneKindOf == GlobalConfig.SceneKindOf.TitleScene){
			StartCoroutine("FromLogoToTitle");
		}
		
		
		if(previousSceneKindOf == GlobalConfig.SceneKindOf.LobbyScene && nextSceneKindOf == GlobalConfig.SceneKindOf.GameScene){
			GameObject tmpObj = Instantiate(Resources.Load("Prefabs/Loading/LoadingIronDoor/LoadingIronDoor(@)")) as GameObject;
			
			if(tmpObj != null){
				cp_loadingIronDoor = tmpObj.GetComponent<LoadingIronDoor>();
				cp_loadingIronDoor.CloseDoor();
				cp_loadingIronDoor.WhenClosedDoor += delegate() {
					StartCoroutine("FromLobbyToGameScene");
				};
				
				//문이 다열리면
				cp_loadingIronDoor.WhenOpenedDoor += delegate() {
					Destroy(cp_loadingIronDoor.gameObject);
				};
				
			}
		}
		
		if(previousSceneKindOf == GlobalConfig.SceneKindOf.GameScene && nextSceneKindOf == GlobalConfig.SceneKindOf.LobbyScene){
			GameObject tmpObj = Instantiate(Resources.Load("Prefabs/Loading/LoadingIronDoor/LoadingIronDoor(@)")) as GameObject;
			
			if(tmpObj != null){
				cp_loadingIronDoor = tmpObj.GetComponent<LoadingIronDoor>();
				cp_loadingIronDoor.CloseDoor();
				cp_loadingIronDoor.WhenClosedDoor += delegate() {
					StartCoroutine("FromGameSceneToLobby");
				};
				
				//문이 다열리면
				cp_loadingIronDoor.WhenOpenedDoor += delegate() {
					Destroy(cp_loadingIronDoor.gameObject);
				};
				
			}
		}
		
		if(previousSceneKindOf == GlobalConfig.SceneKindOf.GameScene && nextSceneKindOf == GlobalConfig.SceneKindOf.GameScene){
			StartCoroutine("FromGameSceneToGameScene");
		}
		
		
		//인트로->스토리
		if(previousSceneKindOf == GlobalConfig.SceneKindOf.LogoScene && nextSceneKindOf == GlobalConfig.SceneKindOf.StoryScene){
			StartCoroutine("FromLogoToStory");
		}
		
		//스토리->타이틀
		if(previousSceneKindOf == GlobalConfig.SceneKindOf.StoryScene && nextSceneKindOf == GlobalConfig.SceneKindOf.TitleScene){
			StartCoroutine("FromStoryToTitle");
		}
	}
	
	
	IEnumerator FromTitleToLobbyScene(){
		AsyncOperation async = Application.LoadLevelAsync("LobbyScene");
		while (true)
		{
			int percent = (int)(async.progress * 100);
			
			if(cp_loadingIronDoor != null){
				cp_loadingIronDoor.SetProgressPercent(percent);
			}
			
			if (async.progress >= 1f)
			{
				break;
			}
			yield return true;
		}
		
		yield return async;
		if (async.isDone)
		{
			currentSceneKindOf = nextSceneKindOf;
			Debug.Log("Complete LoadingScene!");
			isLoading = false;
			
			if(cp_loadingIronDoor != null){
				cp_loadingIronDoor.OpenDoor();
			}
		}
	}
	
	IEnumerator FromLogoToTitle(){
		AsyncOperation async = Application.LoadLevelAsync("TitleScene");
		while (true)
		{
			if (async.progress >= 1f)
			{
				break;
			}
			yield return true;
		}
		
		yield return async;
		if (async.isDone)
		{
			currentSceneKindOf = nextSceneKindOf;
			Debug.Log("Complete LoadingScene!");
			isLoading = false;
		}
	}
	
	
	IEnumerator FromLobbyToGameScene(){
		
		//씬에 넘어가기전에 Lobby씬 리소스를 파괴하여 메모리 확보
		GameObject lobbySceneManager = GameObject.FindWithTag("LobbySceneManager");
		if(lobbySceneManager != null){
			Destroy(lobbySceneManager);
			BBDebug.Log("로비를 지워준다~");
		}
		
		AsyncOperation async = Application.LoadLevelAsync("GameScene");
		while (true)
		{
			int percent = (int)(async.progress * 100);
			if(cp_loadingIronDoor != null){
				cp_loadingIronDoor.SetProgressPercent(percent);
			}
			
			if (async.progress >= 1f)
			{
				break;
			}
			yield return true;
		}
		
		yield return async;
		if (async.isDone)
		{
			currentSceneKindOf = nextSceneKindOf;
			Debug.Log("Complete LoadingScene!");
			isLoading = false;
			
			if(cp_loadingIronDoor != null){
				cp_loadingIronDoor.OpenDoor();
			}
		}
	}
	
	IEnumerator FromGameSceneToLobby(){
		
		//씬에 넘어가기전에 GameScene씬 리소스를 파괴하여 메모리 확보
		GameObject gameManagerOBJ = GameObject.FindWithTag("GameManager");
		if(gameManagerOBJ != null){
			Destroy(gameManagerOBJ);
		}
		
		AsyncOperation async = Application.LoadLevelAsync("LobbyScene");
		while (true)
		{
			int percent = (int)(async.progress * 100);
			if(cp_loadingIronDoor != null){
				cp_loadingIronDoor.SetProgressPercent(percent);
			}
			
			if (async.progress >= 1f)
			{
				break;
			}
			yield return true;
		}
		
		yield return async;
		if (async.isDone)
		{
			currentSceneKindOf = nextSceneKindOf;
			Debug.Log("Complete LoadingScene!");
			isLoading = false;
			
			if(cp_loadingIronDoor != null){
				cp_loadingIronDoor.OpenDoor();
			}
		}
	}
	
	
	IEnumerator FromGameSceneToGameScene(){		
		
		AsyncOperation async = Application.LoadLevelAsync("GameScene");
		while (true)
		{
			int percent = (int)(async.progress * 100);
			if(cp_loadingIronDoor != null){
				cp_loadingIronDoor.SetProgressPercent(percent);
			}
			
			if (async.progress >= 1f)
			{
				break;
			}
			yield return true;
		}
		
		yield return async;
		if (async.isDone)
		{
			currentSceneKindOf = nextSceneKindOf;
			Debug.Log("Complete LoadingScene!");
			isLoading = false;
			
			if(cp_loadingIronDoor != null){
				cp_loadingIronDoor.OpenDoor();
			}
		}
	}
	
	
	IEnumerator FromLogoToStory(){
		AsyncOperation async = Application.LoadLevelAsync("StoryScene");
		while (true)
		{
			if (async.progress >= 1f)
			{
				break;
			}
			yield return true;
		}
		
		yield return async;
		if (async.isDone)
		{
			currentSceneKindOf = nextSceneKindOf;
			Debug.Log("Complete LoadingScene!");
			isLoading = false;
		}
		
	}
	
	IEnumerator FromStoryToTitle(){
		AsyncOperation async = Application.LoadLevelAsync("TitleScene");
		while (true)
		{
			if (async.progress >= 1f)
			{
				break;
			}
			yield return true;
		}
		
		yield return async;
		if (async.isDone)
		{
			currentSceneKindOf = nextSceneKindOf;
			Debug.Log("Complete LoadingScene!");
			isLoading = false;
		}
	}
}

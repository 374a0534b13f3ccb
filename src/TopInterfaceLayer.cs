using UnityEngine;
using System.Collections;

public class TopInterfaceLayer : MonoBehaviour {

	public GameObject[] arrayOfOilSpriteObj;
	public UILabel cp_labelOfRemainTime;
	public UILabel cp_labelOfGoldAmount;
	public UILabel cp_labelOfBatteryAmount;
	public LobbySceneManager cp_lobbySceneManager;
	
	public GameObject topFrameOBJ;

	public GameObject buttonOfFacebookOBJ;
	public MyFaceBookManager cp_facebookManager;
	public UITexture cp_profileImageTexture; //프로필 이미지를 보여줄 텍스쳐



	public GameObject buttonOfOilChargeOBJ;
	private long _remainTimeForOilCharge;
	
	private  BBActionManager cp_actionManager;


	void OnApplicationPause(bool isPause){
		if(isPause){
			//do nothing
		}else{
			StartOilChargeProgress();
		}
		
	}


	// Use this for initialization
	void Awake () {
		cp_actionManager = BBActionManager.shared();
		
		if(MyShared.shared().is_iPhone5){
			gameObject.transform.Translate(new Vector3(0,176,0));
		}else{
			gameObject.transform.Translate(new Vector3(0,0,0));
		}
	}
	
	void OnEnable(){
		cp_facebookManager.LoginSuccess += Event_WhenFaceboookLoginSuccess;
		cp_facebookManager.LoginFail += Event_WhenFaceboookLoginFail;
	}
	
	void OnDisable(){
		cp_facebookManager.LoginSuccess -= Event_WhenFaceboookLoginSuccess;
		cp_facebookManager.LoginFail -= Event_WhenFaceboookLoginFail;
	}
	// Use this for initialization
	void Start () {

		//페이스북 로그인 정보라니~~~
		if(FileDataManager.GetPlayerUserInfoData().facebookAccount == string.Empty){
			buttonOfFacebookOBJ.SetActive(true);
		}else{
			buttonOfFacebookOBJ.SetActive(false);
			ProfileImageLoadingForFacebook(); //프로필 이미지를 로딩하는 작업을 해준다.
			BBDebug.Log("코니서버에 페북계정이 연결되어있는상태임");
			
		}
		
		
		//보유한 오일의 갯수를 로드해서 뿌려준다.
		int _haveOilCounts = GetOilCount();
		BBDebug.Log("Have Oil Count:" + _haveOilCounts);
		for(int i=0; i<_haveOilCounts; i++){
			arrayOfOilSpriteObj[i].SetActive(true);

		}
		
		//기존에 보유한 오일의 갯수를 확인해서 꽉차있으면 시간충전메시지다날려라
		if(_haveOilCounts == GlobalConfig.COUNT_OF_MAX_OIL){
			BBDebug.Log("Oil Full!");
			
			cp_labelOfRemainTime.text = "0:00";
			
			UIButtonMessage uIButtonMessage =  buttonOfOilChargeOBJ.GetComponent<UIButtonMessage>();
			uIButtonMessage.enabled = false;//기존의 버튼 메시지를 꺼버린다.
			
			BBActionForTime action = cp_actionManager.BBAction_TintTo(buttonOfOilChargeOBJ,0.001f,0,new Color(0.5f,0.5f,0.5f,1),BBActionManager.BBActionGraphicType.NGUI);
			action.RunAction();
			
		}else{
		
			UIButtonMessage uIButtonMessage =  buttonOfOilChargeOBJ.GetComponent<UIButtonMessage>();
			uIButtonMessage.enabled = true;//기존의 버튼 메시지를 다시 켜준다.
			BBActionForTime action = cp_actionManager.BBAction_TintTo(buttonOfOilChargeOBJ,0.001f,0,new Color(1,1,1,1),BBActionManager.BBActionGraphicType.NGUI);
			action.RunAction();
			
			StartOilChargeProgress();
		}

		
		int _haveGoldCount = GetGoldCount();
		cp_labelOfGoldAmount.text = _haveGoldCount.ToString();
		//배터리도 빼준다.
		int _batteryCount = GetBatteryCount();
		cp_labelOfBatteryAmount.text = _batteryCount.ToString();

		
		ProfileImageLoadingForFacebook(); //같이 달아줘야함
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Event_WhenFaceboookLoginSuccess(){
		BBDebug.Log("TopInterface > 페이스북 로그인 성공");

	}
	
	
	void Event_WhenFaceboookLoginFail(){
		BBDebug.Log("TopInterface > 페이스북 로그인 실패");
		
	}
	public void ProfileImageLoadingForFacebook(){
		StartCoroutine("Coroutin_ProfileImageLoadingForFacebook");
		
	}

	IEnumerator Coroutin_ProfileImageLoadingForFacebook(){
		PlayerInfoData playerInfo = FileDataManager.GetPlayerUserInfoData();
		if(playerInfo.facebookAccount != string.Empty){
			string fullURL = "http://graph.facebook.com/" + playerInfo.facebookAccount + "/picture"; //이렇게호출을 보내면 페북의 이미지주소를 리턴해주면서 웹째로 로딩할필요는 없을수도있다..
			
			WWW www = new WWW(fullURL);
			yield return www;
			
			BBDebug.Log("탑프레임의 프로필자리에 페북의 프로필이미지를 띄워준다 ");
			Texture2D profileTexture = www.texture;
			if(www.error == null && profileTexture)
			{
				BBDebug.Log("HEGITH :" + profileTexture.height + "   WIDTH : " + profileTexture.width);
				cp_profileImageTexture.mainTexture = profileTexture;
			}
			www.Dispose();
		}
		
	}

	
	

	public void Show () {
		topFrameOBJ.transform.localRotation = Quaternion.Euler(new Vector3(0,0,90));
		BBActionForTime action = cp_actionManager.BBAction_RotateBy(topFrameOBJ,0.2f,0.1f,new Vector3(0,0,-90),Holoville.HOTween.EaseType.EaseOutBounce);
		action.RunAction();
	}
	
	public void Hide () {
		topFrameOBJ.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		BBActionForTime action = cp_actionManager.BBAction_RotateBy(topFrameOBJ,0.2f,0.1f,new Vector3(0,0,90));
		action.RunAction();
	}





	//골드,베터리의 정보를 리셋
	public void ResetGoldBatteryInfoLabels(){
	
		cp_labelOfGoldAmount.text = FileDataManager.GetGoldCount().ToString();
		cp_labelOfBatteryAmount.text = FileDataManager.GetBatteryCount().ToString();
	}
	
		
	
	
	//[OEL ACTION METHODS=============================]
	public bool AddOilReturnFullCheck(int _count , bool isChargeTime){
		BBDebug.Log("Oil 갯수를 추가시켜준다 : " + _count);
		
		int _maxOil = GlobalConfig.COUNT_OF_MAX_OIL;
		
		int _haveOilForCheck = FileDataManager.GetOilCount();
		_haveOilForCheck += _count;
		
		
		bool isFull; //만충되는지
		if(isChargeTime){ //충전시간이 되어서 갯수를 추가하는경우인가
			BBDebug.Log("충전시간이다되어서 충전되는경우이다");
			if(_haveOilForCheck >= _maxOil){
				
				_haveOilForCheck = _maxOil;
				
				FileDataManager.SetOilCount(_haveOilForCheck);
				BBDebug.Log("HAVE OIL(FULL) : " + _haveOilForCheck);

				//오일 충전을 계속하게되며 시간 갱신을해준다.
				StartOilChargeProgress();
				isFull = true;
				
				//만약 만충이되었다면 버튼도 꺼뜨려버린다. -> 이 기능은 계속 만충
				//모르고 충전 버튼을 누를수 있으니 이렇게 처리해준다.
				UIButtonMessage uIButtonMessage =  buttonOfOilChargeOBJ.GetComponent<UIButtonMessage>();
				uIButtonMessage.enabled = false;//기존의 버튼 메시지를 꺼버린다.
				
				BBActionForTime action = cp_actionManager.BBAction_TintTo(buttonOfOilChargeOBJ,0.001f,0,new Color(0.5f,0.5f,0.5f,1),BBActionManager.BBActionGraphicType.NGUI);
				action.RunAction();
			}else{
				
				FileDataManager.SetOilCount(_haveOilForCheck);
				BBDebug.Log("HAVE OIL : " + _haveOilForCheck);
				
				//오일을 소비한후의 충전시간에 대한 값 조정을 해준다.
				FileDataManager.SetOilChargeTime(System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond + DF.TIME_OIL_CHARGEABLE);
				StartOilChargeProgress();
				isFull = false;
				
				UIButtonMessage uIButtonMessage =  buttonOfOilChargeOBJ.GetComponent<UIButtonMessage>();
				uIButtonMessage.enabled = true;//기존의 버튼 메시지를 다시 켜준다.
				
				BBActionForTime action = cp_actionManager.BBAction_TintTo(buttonOfOilChargeOBJ,0.001f,0,new Color(1,1,1,1),BBActionManager.BBActionGraphicType.NGUI);
				action.RunAction();
			}
		}else{//충전시간이 안되서 사용하기 위해 구매로
			if (_haveOilForCheck >= _maxOil){
				
				_haveOilForCheck = _maxOil;
				
				FileDataManager.SetOilCount(_haveOilForCheck);
				
				cp_labelOfRemainTime.text = "0:00"; //타임 뿌려주는 라벨을 다시 리셋
				
				BBDebug.Log("HAVE OIL : " + _haveOilForCheck);
				
				
				//오일 충전을 계속하게되며 시간 갱신을해준다.
				StartOilChargeProgress();
				isFull = true;
				
				//만약 만충이되었다면 버튼도 꺼뜨려버린다. -> 이 기능은 계속 만충
				//모르고 충전 버튼을 누를수 있으니 이렇게 처리해준다.
				UIButtonMessage uIButtonMessage =  buttonOfOilChargeOBJ.GetComponent<UIButtonMessage>();
				uIButtonMessage.enabled = false;//기존의 버튼 메시지를 꺼버린다.
				
				BBActionForTime action = cp_actionManager.BBAction_TintTo(buttonOfOilChargeOBJ,0.001f,0,new Color(0.5f,0.5f,0.5f,1),BBActionManager.BBActionGraphicType.NGUI);
				action.RunAction();
				
			}else{
				FileDataManager.SetOilCount(_haveOilForCheck);
				
				BBDebug.Log("HAVE OIL : " + _haveOilForCheck);
			
				isFull = false;
				
				UIButtonMessage uIButtonMessage =  buttonOfOilChargeOBJ.GetComponent<UIButtonMessage>();
				uIButtonMessage.enabled = true;//기존의 버튼 메시지를 다시 켜준다.
				
				BBActionForTime action = cp_actionManager.BBAction_TintTo(buttonOfOilChargeOBJ,0.001f,0,new Color(1,1,1,1),BBActionManager.BBActionGraphicType.NGUI);
				action.RunAction();
			}
		}
		
		//보유한 오일의 갯수를 로드해서 뿌려준다.
		for(int i=0; i<arrayOfOilSpriteObj.Length; i++){
			arrayOfOilSpriteObj[i].SetActive(false);
		}
		
		//보유한 오일의 갯수를 로드해서 뿌려준다.
		for(int i=0; i<_haveOilForCheck; i++){
			arrayOfOilSpriteObj[i].SetActive(true);
		}
		
		return isFull;
	}
	
	
	//기존에 있던 오일을 사용한다.
	public void SpendOil(){
		BBDebug.Log("Oil 1 소비한다 ");
		
		int _haveOilCounts = FileDataManager.GetOilCount();
		_haveOilCounts--;
		if(_haveOilCounts < 0){
			_haveOilCounts = 0;
		}
		FileDataManager.SetOilCount(_haveOilCounts);
		BBDebug.Log("HAVE Oil : " + _haveOilCounts);
		
		//보유한 오일의 갯수를 로드해서 뿌려준다.
		for(int i=0; i<arrayOfOilSpriteObj.Length; i++){
			arrayOfOilSpriteObj[i].SetActive(false);
		}
		
		//보유한 오일의 갯수를 로드해서 뿌려준다.
		for(int i=0; i<_haveOilCounts; i++){
			arrayOfOilSpriteObj[i].SetActive(true);
		}
		
		
		//오일이 가득찬 상태에서 소모를 시키면 충전이 다시 가능해지므로 시간 초기화 해준다. 
		//즉 오일을 사용해도 토탈 3개면은 가득찬상태이기 때문에 충전해줘야한다.
		if(_haveOilCounts == (GlobalConfig.COUNT_OF_MAX_OIL - 1)){ //시간 충전
			FileDataManager.SetOilChargeTime(System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond + DF.TIME_OIL_CHARGEABLE);
			StartOilChargeProgress();
		}
		
	
	}
	
	
	//오일 갯수를 가져온다
	public int GetOilCount(){
		return FileDataManager.GetOilCount();
	}
	
	
	//오일충전 타이머를 시작한다.
	public void StartOilChargeProgress(){
		
		//인보크 초기화
		CancelInvoke("_scheduler_ChargeTime");
		
		
		//보유한 오일갯수가 최대가 되면 리턴시킨다.
		int _haveOilCounts = GetOilCount();
		if(_haveOilCounts == GlobalConfig.COUNT_OF_MAX_OIL){
			
			BBDebug.Log("오일갯수가 꽉찬상태이면  리턴시킨다");
			
			cp_labelOfRemainTime.text = "0:00"; //타임 뿌려주는 라벨을 다시 리셋
			return;
		}
		
		
		
		long _oilChargeTime = FileDataManager.GetOilChargeTimeSec(); //오일 충전이 가능한 시간
		long _currentTime = System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond; 
		
		if(_oilChargeTime == 0){
			
			BBDebug.Log(" 재충전타임이 설정되어있지않은상태이다");
			return;
		}
		

		cp_labelOfRemainTime.gameObject.SetActive(true); 
		
		long _remainTime = _oilChargeTime - _currentTime;
		BBDebug.Log("재충전하기까지 남아있는시간 : " + _remainTime);
		
		//남은시간이 있는상황에서 충전이 되는경우
		if(_remainTime > 0){	
			
			_remainTimeForOilCharge = _remainTime;
			InvokeRepeating("_scheduler_ChargeTime", 0,1);
			
		}else if(_remainTime <= 0){ //시간이 모두 되었거나 오버되었을때
		
			BBDebug.Log("충전할수있는 시간이 다되거나 오버되었을경우");

			//들어온 절대값 만큼을 정산하여 충전시킬 오일의 갯수를 가져온다.
			int _timeDiff = Mathf.Abs((int)_remainTime);
				
			//충전될 오일의 갯수를 가져온다.

			int _addOilCounts = 0;
		
			_addOilCounts = (_timeDiff / DF.TIME_OIL_CHARGEABLE) + 1;

			
			//충전될 오일의 갯수를 가져온다.
			BBDebug.Log("충전될수있는 오일의갯수 :"  + _addOilCounts);
			
			//절대값에서 충전할 오일 갱신을 한 나머지 값에 즉 충전후 남을 초시간값
			int _restRemaninTime = _timeDiff % DF.TIME_OIL_CHARGEABLE;
			FileDataManager.SetOilChargeTime(System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond + DF.TIME_OIL_CHARGEABLE - _restRemaninTime);
			
			bool _isFull = AddOilReturnFullCheck(_addOilCounts,false);
			if(_isFull){
				BBDebug.Log("오일이 꽉차게되었다");
			}else{//충전이 덜절되어있는 상태이기 때문에 인보크를 다시 돌려준다.
				_remainTimeForOilCharge = FileDataManager.GetOilChargeTimeSec() - System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond;
				InvokeRepeating("_scheduler_ChargeTime", 0,1);
			}
			
		}
	}
	
	private void _scheduler_ChargeTime () {
		
		if(_remainTimeForOilCharge <=0){
			
			BBDebug.Log("오일을 충전할수있는 시간이 다되었다");
			
			AddOilReturnFullCheck(1,true); //오일충전 1개 증가
			
			return;
		}
		
		
		int _resultForMin = (int)(_remainTimeForOilCharge / 60); //몫이 분이됨
		int _resultForSec = (int)(_remainTimeForOilCharge - ( _resultForMin * 60));
		
		string _finalTimeString;
		string _tmpSecStr = string.Empty;
		if(_resultForSec < 10){
			_tmpSecStr = "0" + _resultForSec.ToString();
		}else{
			_tmpSecStr = _resultForSec.ToString();
		}
		
		_finalTimeString = string.Empty + _resultForMin + " : " + _tmpSecStr;
		cp_labelOfRemainTime.text = _finalTimeString;
		_remainTimeForOilCharge--;
		
	}
	//[OEL ACTION METHODS=============================]
	
	
	
	
	//[Gold ACTION METHODS=============================]
	public void AddGolds(int _count){
		BBDebug.Log("금화갯수를 추가시켜준다 : " + _count);
		int _haveGolds = FileDataManager.GetGoldCount();
		_haveGolds += _count;
		FileDataManager.SetGoldCount(_haveGolds);
		BBDebug.Log("HAVE GOLDS : " + _haveGolds);
		
		cp_labelOfGoldAmount.text = _haveGolds.ToString();
	}
	
	public void SetGoldCount(int _count){
		BBDebug.Log("금화갯수를 지정해준다 : " + _count);
		int _haveGolds = FileDataManager.GetGoldCount();
		_haveGolds = _count;
		FileDataManager.SetGoldCount(_haveGolds);
		BBDebug.Log("HAVE GOLDS : " + _haveGolds);
		
		cp_labelOfGoldAmount.text = _haveGolds.ToString();
	}
	
	public void SpendGolds(int _count){
		BBDebug.Log("금화를 소비한다 :" + _count);
		int _haveGolds = FileDataManager.GetGoldCount();
		_haveGolds -= _count;
		if(_haveGolds < 0){
			_haveGolds = 0;
		}
		FileDataManager.SetGoldCount(_haveGolds);
		BBDebug.Log("HAVE GOLDS : " + _haveGolds);
		
		cp_labelOfGoldAmount.text = _haveGolds.ToString();
	}
	
	
	public int GetGoldCount(){
		return FileDataManager.GetGoldCount();
	}
	//[Gold ACTION METHODS=============================]
	
	
	//[Battey ACTION METHODS=============================]
	public void AddBattery(int _count){
		BBDebug.Log("베터리 갯수를 추가시켜준다 : " + _count);
		int _haveBattery = FileDataManager.GetBatteryCount();
		_haveBattery += _count;
		FileDataManager.SetBatteryCount(_haveBattery);
		BBDebug.Log("HAVE BATTERY : " + _haveBattery);
		
		cp_labelOfBatteryAmount.text = _haveBattery.ToString();
	}
	
	//배터리의 라벨만 리셋해준다.
	public void ResetBatteryLabel(){
		int _haveBattery = FileDataManager.GetBatteryCount();
		cp_labelOfBatteryAmount.text = _haveBattery.ToString();
	}
	
	
	public void SetBatteryCount(int _count){
		BBDebug.Log("베터리 갯수를 지정해준다: " + _count);
		int _haveBattery = FileDataManager.GetBatteryCount();
		_haveBattery = _count;
		FileDataManager.SetBatteryCount(_haveBattery);
		BBDebug.Log("HAVE BATTERY : " + _haveBattery);
		
		cp_labelOfBatteryAmount.text = _haveBattery.ToString();
	}
	
	
	//isSendToServerBatterySpendInfo = 만약 게임에서 시도시 배터리를 사용하게되는데 실패를 했을경우 원복 시키므로
	//이때는 서버로  배터리가 사용되었다라는 정보를 보낼 필요가 없기때문에 게임의 첫시도시에  파고리를 사용할때의 상황에서만 정보를
	//서버로 보낸다 
	public void SpendBattery(int _count,bool isSendToServerBatterySpendInfo){
		BBDebug.Log("베터리를 소비한다 :" + _count);
		int _haveBattery = FileDataManager.GetBatteryCount();
		_haveBattery -= _count;
		
		if(_haveBattery < 0){
			_haveBattery = 0;
		}
		
		FileDataManager.SetBatteryCount(_haveBattery);
		BBDebug.Log("HAVE BATTERY : " + _haveBattery);
		
		cp_labelOfBatteryAmount.text = _haveBattery.ToString();
		
		
		if(isSendToServerBatterySpendInfo){
			BBDebug.Log("배터리에대한 정보를 서버로전송해주는작업을해야함~");
		}else{
			BBDebug.Log("배터리에대한 정보를 서버로전송해주는작업을 안한다");
		}

	}
	
	public int GetBatteryCount(){
		return FileDataManager.GetBatteryCount();
	}
	//[Battey ACTION METHODS=============================]
	
	
	
	
	
	//[BUTTON METHODS=============================]
	//현금충전탭을 누른다. --> 베터리 교환으로
	public void PushedOilButton(){
		//교환안내 창이 뜨게되며 최종 YES버튼을눌려 배터리를 오일과 교환한다. 비용은 2배터리
	
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		cp_lobbySceneManager.cp_popupLayer.ShowBatteryExchangeToOilWindow();
	}
	
	public void PushedGoldButton(){
		//교환안내 창이 뜨게되며 최종 YES버튼을눌려 베터리를 금화와 교환한다. 비용은 1배터리
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		cp_lobbySceneManager.cp_popupLayer.ShowBatteryExchangePopupWindow();
	}
	
	public void PushedBatteryButton(){
		//충전창으로이동해서 배터리 충전을한다.
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		cp_lobbySceneManager.cp_popupLayer.ShowInAppPopupWindow();
	}
	
	public void PushedFacebookButton(){
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		cp_lobbySceneManager.cp_popupLayer.ShowFacebookPopupWindow(); 

	}
	//[BUTTON METHODS=============================]
}

using System;
using System.Collections.Generic;
using UnityEngine;

// 푸시알람 등록/해제와 받은 푸시(도움요청)를 이벤트로 알려준다
public class PushAlarmManager : MonoBehaviour
{
	// 푸시로 받은 도움요청 내용
	public class PushAlarmData
	{
		public string message = string.Empty;
		public string request_facebook_id = string.Empty;
		public string req_mission_id = string.Empty;
	}
	
	public event Action<string> WhenSuccessPushAlarmRegist;
	public event Action WhenFailPushAlarmRegist;
	public event Action<PushAlarmData> WhenReceivedPushAlarm;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		PushService.MessageReceived += ReceivedPushMessage;
	}
	
	void OnDestroy()
	{
		PushService.MessageReceived -= ReceivedPushMessage;
	}
	
	public void RegistPushAlarm()
	{
		PushService.Register(delegate(string _token) {
			FileDataManager.SetPushAlarmToken(_token);
			if(WhenSuccessPushAlarmRegist != null) WhenSuccessPushAlarmRegist(_token);
		}, delegate() {
			if(WhenFailPushAlarmRegist != null) WhenFailPushAlarmRegist();
		});
	}
	
	public void UnRegistPushAlarm()
	{
		PushService.Unregister();
		FileDataManager.SetPushAlarmToken(string.Empty);
	}
	
	// 푸시 메세지: {"message":..,"request_facebook_id":..,"req_mission_id":..} JSON, JSON이 아니면 글 전체가 message
	void ReceivedPushMessage(string _text)
	{
		BBDebug.Log("푸시알람 받음 : " + _text);
		PushAlarmData pushData = new PushAlarmData();
		pushData.message = _text;
		
		Dictionary<string, object> dict = BBJson.Deserialize(_text) as Dictionary<string, object>;
		if(dict != null)
		{
			if(dict.ContainsKey("message")) pushData.message = dict["message"] as string;
			if(dict.ContainsKey("request_facebook_id")) pushData.request_facebook_id = dict["request_facebook_id"] as string;
			if(dict.ContainsKey("req_mission_id")) pushData.req_mission_id = dict["req_mission_id"] as string;
		}
		
		if(WhenReceivedPushAlarm != null) WhenReceivedPushAlarm(pushData);
	}
}

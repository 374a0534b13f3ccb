/*
 * Registers and unregisters the device for push messages through PushService, and keeps the token
 * in FileDataManager (cleared on unregister). It raises events for registration success or failure
 * and for incoming messages. Awake subscribes to MessageReceived and keeps the object across scene
 * loads, and OnDestroy unsubscribes.
 */
using System;
using UnityEngine;

// 푸시알람 등록/해제와 받은 푸시(도움요청)를 이벤트로 알려준다
public class PushAlarmManager : MonoBehaviour
{
	// 푸시로 받은 도움요청 내용
	public class PushAlarmData
	{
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
	
	void ReceivedPushMessage(string _text)
	{
		BBDebug.Log("푸시알람 받음 : " + _text);
		// The message text is only logged; listeners receive an empty PushAlarmData.
		if(WhenReceivedPushAlarm != null) WhenReceivedPushAlarm(new PushAlarmData());
	}
}

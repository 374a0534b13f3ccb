using UnityEngine;

// 화면에 찍을 GUI 문자열을 만든다
public class XGUI : XGUIAbstract
{
	// _updateInterval 초마다 프레임수를 다시 재서 FPS 문자열을 돌려준다
	public static string xLabelFPS(float _updateInterval)
	{
		framesPassed++;
		if (timePassed >= _updateInterval) {
			framesPerSecond = framesPassed / timePassed;
			framesPassed = 0;
			timePassed = 0;
		}
		return "FPS : " + framesPerSecond.ToString("F1");
	}
}

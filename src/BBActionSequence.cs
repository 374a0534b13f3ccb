/*
 * Chains timed actions into a ring, where each added action is told it belongs to this sequence
 * and links to the next, and the last links back to the first. Starting runs only the first item,
 * at the sequence speed, and later items are reached through those links. Speed and loop settings
 * are pushed down to every item, and finishing raises the completion event and marks the sequence
 * done.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using System;
public class BBActionSequence
{
	public BBActionManager cp_bbActionManager;
	public string nameOfSequenceAction;
	public List<BBActionForTime> arrayOfBBActionForTime = new List<BBActionForTime>();
	public float speed = 1;
	int loopCount = 1;
	public bool isFinishAction; //Are this All action finish?
	public event Action completeCallback;
	public void AddAction(BBActionForTime _action)
	{
		try{
			arrayOfBBActionForTime.Add(_action);
			_action.isSequence = true;
			_action.seqencePointing = this;

			// newIndex is the new item's index, and only when it is above zero does the item before
			// it get relinked: adding C to [A, B] sets B to C and then C to A.
			int newIndex = arrayOfBBActionForTime.Count-1;
			//For Check Sequence Loop
			if(newIndex != 0)
			{
				BBActionForTime previousItem = arrayOfBBActionForTime[newIndex-1];
				previousItem.nextRunBBActionForTime = _action;
			}
			_action.nextRunBBActionForTime = arrayOfBBActionForTime[0];
		}catch(Exception ex){
			Debug.Log ("Exception(AddAction):" + ex);
		}
	}

	public void RunAction()
	{
		// Index 0 is read directly, so this throws if no action was added.
		BBActionForTime firstItem = arrayOfBBActionForTime[0];
		firstItem.speed = speed;
		firstItem.RunAction ();
	}

	public void StopAction()
	{
		for(int i=0;i<arrayOfBBActionForTime.Count;i++)
		{
			BBActionForTime item = arrayOfBBActionForTime[i];
			item.StopAction();
		}
	}

	//Forced end (BBActionManager.CompleteAction): each item is run, so that its step callback is set, then completed, in order
	public void CompleteAction()
	{
		for(int i=0;i<arrayOfBBActionForTime.Count;i++)
		{
			BBActionForTime item = arrayOfBBActionForTime[i];
			if(item != null)
			{
				item.RunAction();
				cp_bbActionManager.CompleteAction(item);
			}
		}
	}

	public void SetLoopCount(int _loopCount)
	{
		foreach(BBActionForTime value in arrayOfBBActionForTime)
		{
			value.sequenceLoopCount = _loopCount;
			if(_loopCount!=1) //Loop
			{
				foreach(Tweener item in value.arrayOfTweener)
				{
					item.autoKillOnComplete = false; //For Loop
				}	
			}
		}
	}

	public void SpeedChange(float _speed)
	{
		speed = _speed;
		foreach(BBActionForTime value in arrayOfBBActionForTime)
		{
			value.SpeedChange(_speed);
		}
	}

	public void CallbackFinishAction()
	{
		if(completeCallback != null)
		{
			completeCallback ();
		}
		isFinishAction = true;
	}
}

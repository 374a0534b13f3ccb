/*
 * Groups HOTween tweeners that start together and share a loop count and speed, and links actions
 * into a chain through nextRunBBActionForTime. RunAction plays every tweener and, unless loopCount
 * is -1, hooks _Callback_FinishAction to the first tweener's step completion. That callback counts
 * down sequenceLoopCount, then either rewinds and runs the next action or, once the next action's
 * count is 0, notifies the owning sequence. Tweeners must be in arrayOfTweener before RunAction is
 * called.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BBActionForTime
{
    public void RepeatWithCount(int _count)
    {
        this.loopCount = _count;
    }
    public void RunAction()
    {
        for (int i = 0; i < this.arrayOfTweener.Count; i++)
        {
            Tweener tweener = this.arrayOfTweener[i];
            //탑에서 돈다고해서 이걸지우면 액션이 무한루프를 일으킴;
            if (this.loopCount != -1)
            {
                // Removing before adding keeps exactly one subscription when the same action is
                // run again along a chain.
                this.completeCallback -= new TweenDelegate.TweenCallback(this._Callback_FinishAction);
                this.completeCallback += new TweenDelegate.TweenCallback(this._Callback_FinishAction);
                // Attaching to the first tweener only makes the callback fire once per step, not
                // once per tweener, and only when actionObject is set.
                if (i == 0 && actionObject != null)
                    tweener.ApplyCallback(CallbackType.OnStepComplete, this.completeCallback);
            }
            tweener.timeScale = this.speed;
            tweener.enabled = true;
            tweener.loops = this.loopCount;
            tweener.Play();
        }
    }
    public void StopAction()
    {
        this.cp_actionManager.StopAction(this);
    }

    /// <summary>
    /// Returns true only when every tweener reports complete; an empty list returns true.
    /// </summary>
    public bool IsFinishTweenng()
    {
        bool isFinished = true;
        foreach (Tweener tweener in this.arrayOfTweener)
        {
            if (!tweener.isComplete)
            {
                isFinished = false;
                break;
            }
        }
        return isFinished;
    }

    #region "내부사용 함수"
    /// <summary>
    /// none : 왔다갔다횟수
    ///ping pong : 몇번왔다갔다할지
    /// </summary>
    /// <param name="_loopType"></param>
    public void SetLoopType(LoopType _loopType)
    {
        foreach (Tweener tweener in this.arrayOfTweener)
        {
            tweener.loopType = _loopType;
        }
    }
    private void RewindAction()
    {
        foreach (Tweener tweener in this.arrayOfTweener)
        {
            tweener.Rewind();
        }
    }

    #endregion

    /// <summary>
    /// Storing the speed lets a later RunAction reapply it, since RunAction sets timeScale from
    /// this field.
    /// </summary>
    public void SpeedChange(float _speed)
    {
        this.speed = _speed;
        foreach (Tweener tweener in this.arrayOfTweener)
        {
            tweener.timeScale = _speed;
        }
    }
    public List<Tweener> arrayOfTweener = new List<Tweener>();
    public object actionObject;
    public float time;
    /// <summary>
    /// A value of -1 sets infinite loops and skips the finish callback in RunAction.
    /// </summary>
    public int loopCount = 1;
    public float speed = 1f;
    public string nameOfAction = "ActionName : UnNamed";
    public float delayTime;
    public TweenDelegate.TweenCallback completeCallback;
    public BBActionManager cp_actionManager;
    public int sequenceLoopCount = 1;
    public BBActionManager.BBActionType actionType;
    public BBActionForTime nextRunBBActionForTime;
    public bool isSequence;
    public BBActionSequence seqencePointing;

    #region "HOTWEEN CALLBACK EVENTLISTENER"
    private void _Callback_FinishAction()
    {
        try
        {
            // On the final pass, the tweeners are marked to be killed when they complete.
            if (this.sequenceLoopCount == 1)
            {
                //시퀀스에 걸린 모든 항목들 끝날때...
                foreach (Tweener tweener in this.arrayOfTweener)
                {
                    tweener.autoKillOnComplete = true;
                }
            }
            // Example: with sequenceLoopCount 2, the first callback lowers it to 1, and the second
            // marks the tweeners for kill and lowers it to 0.
            if (this.sequenceLoopCount != -1) //무한 루프가 아니라면.
                this.sequenceLoopCount--;

            // The next action's own count, not this one's, decides between running it again and
            // ending the sequence; with no next action, nothing further happens.
            if (this.nextRunBBActionForTime != null && this.nextRunBBActionForTime.sequenceLoopCount != 0)
            {
                this.nextRunBBActionForTime.RewindAction();
                this.nextRunBBActionForTime.RunAction();
            }
            else if (this.nextRunBBActionForTime != null && this.nextRunBBActionForTime.sequenceLoopCount == 0)
            {
                this.seqencePointing.CallbackFinishAction();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("(_Callback_FinishAction) Exception:" + ex);
        }
    }

    #endregion
}

using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Core = Holoville.HOTween.Core;

/** @file BBActionManager.cs 
 * This file implement Action(like cocos2d-x's action) Using HOTween 
 * */


/** Action Manager <br>
 * BBActionManager is a actionInstance( pefroming the HOTween Action in game). <br>
 * First Call sharedActionmanager for create single.
 * <code> 
 * BBActionManager single  =BBActionManager.shared();
 * </code>
 * <br>You can use MonoBehaviour's Invoke As Usual. 
 */
public class BBActionManager:MonoBehaviour
{
    /*--------------------------------------------------------
     * ENUM 's 
     -------------------------------------------------------*/
    /** BBActionManager's kind Of Action Management Type price
     * BBActionManager's Manage Object's Graphic COMPONET as Type.
     */
    public enum BBActionGraphicType{ 	
        NGUI=0,	/// < 0 NGUI's Component is Target( ex : UIWidget)
        TOOLKIT_2D,	/// < 1 TOOLKIT_2D's Component is Target( ex : tkSprite)
        NGUIAnd2DToolKit, /// < 2 Both NGUI and TOOLKIT_2D's Component is Target <br> Action is only for fade Action
    }
    /** BBActionManager's Action Type enum. */
    public enum BBActionType{
        FadeTo= 0,/// < 0 Action Type as Fade
        FadeFromTo,/// < 1 Action Type as Fade
        MoveTo, /// < 2 Action Type as MOVE
        MoveBy,/// < 3 Action Type as MOVE
        RotationTo,/// < 4 Action Type as ROTATION
        RotationBy,/// < 5 Action Type as ROTATION
        ScaleTo,/// < 6 Action Type as SCALE
        TintTo,/// < 7 Action Type as COLOR MIX
        ValueTween,/// < 8 Action Type as General , not determined <br> make your own action .
    }
    /// BBActionManager's Scene Transition Type
    public enum BBActionSceneTransition{
        None=0, // Default no details.<br> if you call BBAction_SceneTranstion and enum is set as None<br> nothing is performed.
        FadeOutIn, // Fade-out and Fade-In on the scene object
    }

    /*--------------------------------------------------------
     * Static members var - Single
    -------------------------------------------------------*/
    /** Single property accessor*/
    public static BBActionManager single;  

    /*--------------------------------------------------------
     * Private member var
     -------------------------------------------------------*/
    ///int track the action who is being perform now. count only from general Action
    public int ACTION_CNT_GENERAL; 
    /// int track the action who is being perform now. count only from seq Action
    public int ACTION_CNT_SEQ;
    List<BBActionForTime> arrayOfActionForTime=new List<BBActionForTime>();

    List<BBActionSequence> arrayOfSequenceAction=new List<BBActionSequence>();

    /** shared() method*/
    public static BBActionManager shared(){

        if(single==null){  // first search 	
            single =FindObjectOfType(typeof(BBActionManager))as BBActionManager;
        }   
        if(single==null){ // make Action Manager Mono 
            GameObject _obj=new GameObject("BBActionManager");
            single=_obj.AddComponent(typeof(BBActionManager))as BBActionManager;
            DontDestroyOnLoad(_obj);

            if(single)
                single.init();
        }
        else{
        }
        return single;
    }
    // class INIT
    void init(){
        BBDebug.Log("BBActionManager INIT CALL!");
        HOTween.defEaseType =Holoville.HOTween.EaseType.Linear;
    }

    // Use this for initialization
    void Start ()
    {
        // CheckAndDestroyAction // ever 1 sec
        InvokeRepeating("CheckAndDestroyAction",1,1);
    }

    /** Stop the action 
     * @param _action stop the action 
     */
    public void StopAction(BBActionForTime _action){
        try
        {
            Debug.Log("BBAction STOP >> " +_action.nameOfAction);
            for(int i=0; i< _action.arrayOfTweener.Count;i++){
                Tweener tweener = _action.arrayOfTweener[i];
                if(tweener!=null)
                    HOTween.Kill( tweener );
            }
            arrayOfActionForTime.Remove(_action);
        }
        catch (System.Exception e){
            UnityEngine.Debug.Log("Exception(StopAction) : "+e);
        }
    }
    /** Stop the action with name of action
     * @param _nameOfAction  stop all action having _nameOfAction name 
     */
    public void StopAction(string _nameOfAction)
    {
        List<BBActionForTime> _temp=new List<BBActionForTime>();
        for(int i=0; i< arrayOfActionForTime.Count;i++){
            BBActionForTime _action= arrayOfActionForTime[i];
            if(_action.nameOfAction==_nameOfAction){
                _temp.Add(_action);
            }
        }
        foreach(BBActionForTime _action in _temp)
            StopAction(_action);
    }

    /** Stop the action with name of action and _object this can stop the specific _object's _nameOfaction
     * @param _object GameObject which perform the action. 
     * @param _nameOfAction action name performing.
     */
    public void StopAction(object _object, string _nameOfAction)
    {
        for(int i=arrayOfActionForTime.Count-1; i>=0;i--){
            BBActionForTime _action= arrayOfActionForTime[i];
            if(_object==_action.actionObject && _nameOfAction==_action.nameOfAction){
                StopAction(_action);
            }
        }
    }

    /** Stop the all the action performing especially _object
     * @param _object GameObject for stopping all action. 
     */
    public void StopAction(object _object)
    {
        for(int i=arrayOfActionForTime.Count-1; i>=0;i--){
            BBActionForTime _action= arrayOfActionForTime[i];
            if(_object==_action.actionObject){
                StopAction(_action);
            }
        }
    }
    /** Stop the sequence Action
     * @param _seqAction stop the squence Action
     */
    public void StopSequenceAction(BBActionSequence _seqAction)
    {
        _seqAction.StopAction();
        arrayOfSequenceAction.Remove(_seqAction);
    }

    /** stop the sequence Action
     * @param nameOfSequenceAction stop the sequence action 
     */
    public void StopSequenceAction(string nameOfSequenceAction)
    {
        foreach(BBActionSequence _seqAct in arrayOfSequenceAction){
            if(_seqAct.nameOfSequenceAction == nameOfSequenceAction){
                StopSequenceAction(_seqAct);
                break;
            }
        }
    }
    /** Complete the action.
     * force complete the action. call the complete callback function .
     * @param _action complete the general action 
     * */
    public void CompleteAction(BBActionForTime _action){
        foreach(Tweener _tweener in _action.arrayOfTweener){
            HOTween.Complete( _tweener );
        }
    }
    /** complete the action.
     * @param _object complete the action which is using in _object - all action with the _object.
     * */
    public void CompleteAction(object _object)
    {
        for(int i=0; i< arrayOfActionForTime.Count;i++){
            BBActionForTime _action= arrayOfActionForTime[i];
            if(_object==_action.actionObject){

                CompleteAction(_action);
            }
        }
    }
    /** complete the sequence action 
     * @param _seq complete the sequence action 
    */
    public void CompleteAction(BBActionSequence _seq)
    {
        _seq.CompleteAction();
    }

    /** change the action's speed
     * @param action  change the action -> _speed 
     * @param _speed  set the speed
     */
    public void SpeedChangeAction(BBActionForTime action, float _speed){
        action.SpeedChange(_speed);
    }
    /** change the seq action's speed
     * @param _seq sequenceAction -> _speed
     * @param _speed set the speed
     */
    public void SpeedChangeAction(BBActionSequence _seq, float _speed){
        _seq.SpeedChange(_speed);
    }

    //------------------------------//
    // Scene Transtion  

    BBActionManager.BBActionSceneTransition transitionKindOf=BBActionManager.BBActionSceneTransition.None;
    float transitionTime=0;

    /**  Ready next Scene
     * @param _nextSceneName set the next scene name 
     * @param _time scene's transtion action's time
     * @param _transition scene's transtion action's kind
      */    
    public void BBAction_SceneTranstion(string _nextSceneName, float _time,
        BBActionManager.BBActionSceneTransition _transition)
    {		
        transitionKindOf=_transition;
        transitionTime=_time;

        GameObject _sceneObject= GameObject.FindGameObjectWithTag("SCENE_OBJECT");
        if(_sceneObject==null){
            Debug.Log("SceneObject Not Found!  Check Tag! OR Check SceneObject Exist?");
            return;
        }

        Collider[] _colls= _sceneObject.GetComponentsInChildren<Collider>();
        foreach(Collider _coll in _colls){
            _coll.enabled= false;
        }

        if(	transitionKindOf==BBActionSceneTransition.FadeOutIn){ // Fade Out and fade In

            BBActionForTime _fadeAction = BBAction_FadeFromTo(_sceneObject,_time, 0, 1, 0,BBActionGraphicType.NGUIAnd2DToolKit);
            _fadeAction.completeCallback += delegate() { 
                Application.LoadLevel(_nextSceneName);			
            };	
            _fadeAction.RunAction();
        }
    }
    /**
     * @param level  Current loaded level index.
     */
    void OnLevelWasLoaded(int level){

        Debug.Log("OnLevelWasLoaded:"+ level);

        if(	transitionKindOf==BBActionSceneTransition.FadeOutIn){ // Fade Out and fade In


            //--------------------------------
            // search for the sceneObject
            GameObject sceneObject= GameObject.FindGameObjectWithTag("SCENE_OBJECT");
            if(sceneObject==null){
                Debug.Log("New SceneObject Not Found!  Check Tag! OR Check SceneObject Exist?");
                return;
            }

            if(	transitionKindOf==BBActionSceneTransition.FadeOutIn){ // Fade Out and fade In
                BBActionForTime _fadeAction = BBAction_FadeFromTo(sceneObject, transitionTime, 0, 0, 1,BBActionGraphicType.NGUIAnd2DToolKit);
                _fadeAction.completeCallback += delegate() { 
                    sceneObject.BroadcastMessage("TransitionSceneFinish", SendMessageOptions.DontRequireReceiver);		
                };	
                _fadeAction.RunAction();
            }
        }
        transitionKindOf= BBActionSceneTransition.None;
    }


    /** BBAction_FadeFromTo : Create BBActionForTime for Fade from .. to ..
     * @param _object perform action object.
     * @param _time action time.
     * @param _delayTime action delayTime
     * @param _fadeFromValue fade start value  < 0.0 ~1.0 >
     * @param _fadeToValue fade end value < 0.0 ~1.0 >
     * @param _completeCallback action complete callback function format < delegate void () {; }>
     * @param _easeType easeType
     * @param _actionType actionType
     * @returns create BBActionForTime
    */
    public BBActionForTime BBAction_FadeFromTo(GameObject _object, 
        float _time, float _delayTime, float _fadeFromValue, float _fadeToValue,
        Core.TweenDelegate.TweenCallback _completeCallback, 
        Holoville.HOTween.EaseType _easeType,
        BBActionGraphicType _actionType){

        BBActionForTime _action = new BBActionForTime();

        _action.cp_actionManager = this;

        _action.actionObject =_object;
        _action.time = _time;
        _action.completeCallback = _completeCallback;
        _action.actionType = BBActionType.FadeFromTo;

        if(_actionType == BBActionGraphicType.NGUI){ // NGUI
            Component[] _components= _object.GetComponentsInChildren<UIWidget>();
            foreach(UIWidget _ui in _components){
                Color _col= _ui.color;
                float _r= _col.r;
                float _g= _col.g;
                float _b= _col.b;
                _ui.color =new Color(_r,_g,_b,_fadeFromValue);
                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", new Color(_r,_g,_b,_fadeToValue)).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }

        }
        else if(_actionType == BBActionGraphicType.TOOLKIT_2D){ // TOOLKIT - 2D 
            Component[] _components= _object.GetComponentsInChildren<tk2dBaseSprite>();
            foreach(tk2dBaseSprite _ui in _components){
                Color _col= _ui.color;
                float _r= _col.r;
                float _g= _col.g;
                float _b= _col.b;
                _ui.color =new Color(_r,_g,_b,_fadeFromValue); // Set ALPHA first as fromValue
                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", new Color(_r,_g,_b,_fadeToValue)).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }
        }
        else if(_actionType == BBActionGraphicType.NGUIAnd2DToolKit){
            Component[] _components= _object.GetComponentsInChildren<tk2dBaseSprite>();
            foreach(tk2dBaseSprite _ui in _components){
                Color _col= _ui.color;
                float _r= _col.r;
                float _g= _col.g;
                float _b= _col.b;
                _ui.color =new Color(_r,_g,_b,_fadeFromValue); // Set ALPHA first as Passed by function call as _fadeFromValue
                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", new Color(_r,_g,_b,_fadeToValue)).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }
            _components= _object.GetComponentsInChildren<UIWidget>();
            foreach(UIWidget _ui in _components){
                Color _col= _ui.color;
                float _r= _col.r;
                float _g= _col.g;
                float _b= _col.b;
                _ui.color =new Color(_r,_g,_b,_fadeFromValue); // Set ALPHA first as fromValue
                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", new Color(_r,_g,_b,_fadeToValue)).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }
        }
        else{
        }
        arrayOfActionForTime.Add(_action);
        return _action;
    }
    // no completeCallback and no easetype -> easetype as default, completeCallback as null
    public BBActionForTime BBAction_FadeFromTo(GameObject _object, 
        float _time, float _delayTime, float _fadeFromValue, float _fadeToValue,
        BBActionGraphicType _actionType)
    { 
        BBActionForTime _action = BBAction_FadeFromTo(
            _object, _time,_delayTime, _fadeFromValue,_fadeToValue,
            null ,HOTween.defEaseType, _actionType );
        return _action;
    }
    // no easetype , completeCallback as _completeCallback. easetype as default
    public BBActionForTime BBAction_FadeFromTo(GameObject _object, 
        float _time, float _delayTime, float _fadeFromValue, float _fadeToValue,
        BBActionGraphicType _actionType, 
        Core.TweenDelegate.TweenCallback _completeCallback)
    { 
        BBActionForTime _action = BBAction_FadeFromTo(
            _object, _time,_delayTime, _fadeFromValue,_fadeToValue,
            _completeCallback ,HOTween.defEaseType, _actionType );
        return _action;
    }
 
    public BBActionForTime BBAction_FadeTo(GameObject _object, 
        float _time, float _delayTime, float _fadeToValue,
        Core.TweenDelegate.TweenCallback _completeCallback, 
        Holoville.HOTween.EaseType _easeType,
        BBActionGraphicType _actionType){

        BBActionForTime _action = new BBActionForTime();

        _action.cp_actionManager = this;

        _action.actionObject =_object;
        _action.time = _time;
        _action.completeCallback = _completeCallback;
        _action.actionType = BBActionType.FadeTo;

        if(_actionType == BBActionGraphicType.NGUI){ // NGUI
            Component[] _components= _object.GetComponentsInChildren<UIWidget>();
            foreach(UIWidget _ui in _components){
                Color _col= _ui.color;
                float _r= _col.r;
                float _g= _col.g;
                float _b= _col.b;
                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", new Color(_r,_g,_b,_fadeToValue)).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }

        }
        else if(_actionType == BBActionGraphicType.TOOLKIT_2D){ // TOOLKIT - 2D 
            Component[] _components= _object.GetComponentsInChildren<tk2dBaseSprite>();
            foreach(tk2dBaseSprite _ui in _components){
                Color _col= _ui.color;
                float _r= _col.r;
                float _g= _col.g;
                float _b= _col.b;
                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", new Color(_r,_g,_b,_fadeToValue)).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }
        }
        else if(_actionType == BBActionGraphicType.NGUIAnd2DToolKit){
            Component[] _components= _object.GetComponentsInChildren<tk2dBaseSprite>();
            foreach(tk2dBaseSprite _ui in _components){
                Color _col= _ui.color;
                float _r= _col.r;
                float _g= _col.g;
                float _b= _col.b;
                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", new Color(_r,_g,_b,_fadeToValue)).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }
            _components= _object.GetComponentsInChildren<UIWidget>();
            foreach(UIWidget _ui in _components){
                Color _col= _ui.color;
                float _r= _col.r;
                float _g= _col.g;
                float _b= _col.b;
                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", new Color(_r,_g,_b,_fadeToValue)).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }
        }
        else{
        }
        arrayOfActionForTime.Add(_action);
        return _action;
    }
    public BBActionForTime BBAction_FadeTo(GameObject _object, 
        float _time, float _delayTime, float _fadeToValue,
        BBActionGraphicType _actionType)
    { 
        BBActionForTime _action = BBAction_FadeTo(
            _object, _time,_delayTime, _fadeToValue,
            null ,HOTween.defEaseType, _actionType );
        return _action;
    }

    public BBActionForTime BBAction_FadeTo(GameObject _object, 
        float _time, float _delayTime, 
        float _fadeToValue, BBActionGraphicType _actionType, 
        Core.TweenDelegate.TweenCallback _completeCallback)
    { 
        BBActionForTime _action = BBAction_FadeTo(
            _object, _time,_delayTime, _fadeToValue,
            _completeCallback ,HOTween.defEaseType, _actionType );
        return _action;
    }

    //// TINT ////
    public BBActionForTime BBAction_TintTo(GameObject _object, float _time, float _delayTime, 
        Color _color, 
        Core.TweenDelegate.TweenCallback _completeCallback, 
        Holoville.HOTween.EaseType _easeType,BBActionGraphicType _actionType){

        BBActionForTime _action = new BBActionForTime();
        _action.cp_actionManager = this;

        _action.actionObject =_object;
        _action.time = _time;
        _action.completeCallback = _completeCallback;
        _action.actionType = BBActionType.TintTo;

        if(_actionType == BBActionGraphicType.NGUI){ // NGUI
            Component[] _components= _object.GetComponentsInChildren<UIWidget>();
            foreach(UIWidget _ui in _components){
                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", _color).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }

        }
        else if(_actionType == BBActionGraphicType.TOOLKIT_2D){ // TOOLKIT - 2D 
            Component[] _components= _object.GetComponentsInChildren<tk2dBaseSprite>();
            foreach(tk2dBaseSprite _ui in _components){
                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", _color).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }
        }
        else if(_actionType == BBActionGraphicType.NGUIAnd2DToolKit){
            Component[] _components= _object.GetComponentsInChildren<tk2dBaseSprite>();
            foreach(tk2dBaseSprite _ui in _components){

                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", _color).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }
            _components= _object.GetComponentsInChildren<UIWidget>();
            foreach(UIWidget _ui in _components){
                Tweener _twn= HOTween.To( _ui, _time, 
                    new TweenParms().Prop("color", _color).Ease(_easeType).Delay(_delayTime));
                _twn.enabled=false;
                _action.arrayOfTweener.Add(_twn);
            }
        }
        else{
        }
        arrayOfActionForTime.Add(_action);
        return _action;
    }

    public BBActionForTime BBAction_TintTo(GameObject _object,
        float _time, float _delayTime,  Color _color, BBActionGraphicType _actionType)
    { 
        BBActionForTime _action = BBAction_TintTo(_object, _time,_delayTime, _color,
            null ,HOTween.defEaseType, _actionType );
        return _action;
    }

    public BBActionForTime BBAction_TintTo(GameObject _object, 
        float _time, float _delayTime, Color _color, BBActionGraphicType _actionType, 
        Core.TweenDelegate.TweenCallback _completeCallback)
    { 
        BBActionForTime _action = BBAction_TintTo(_object, _time,_delayTime, 
            _color, _completeCallback ,HOTween.defEaseType, _actionType );
        return _action;
    }
    //// MOVE ////
    public BBActionForTime BBAction_MoveTo(GameObject _object, 
        float _time, float _delayTime, Vector3 _position,
        Core.TweenDelegate.TweenCallback _completeCallback, 
        Holoville.HOTween.EaseType _easeType, 
        Holoville.HOTween.UpdateType _updateType ){

        BBActionForTime _action = new BBActionForTime();

        _action.cp_actionManager = this;

        _action.actionObject =_object;
        _action.time = _time;
        _action.completeCallback = _completeCallback;
        _action.actionType = BBActionType.MoveTo;

        Tweener _twn= HOTween.To( _object.transform, _time, 
            new TweenParms().Prop("localPosition", _position).Ease(_easeType).Delay(_delayTime).UpdateType(_updateType));
        _twn.enabled=false;
        _action.arrayOfTweener.Add(_twn);
        arrayOfActionForTime.Add(_action);
        return _action;
    }
    public BBActionForTime BBAction_MoveTo(GameObject _object,
        float _time, float _delayTime, Vector3 _position)
    { 
        BBActionForTime _action = BBAction_MoveTo(_object, _time,_delayTime, _position,
            null ,HOTween.defEaseType, HOTween.defUpdateType );
        return _action;
    }
    public BBActionForTime BBAction_MoveTo(GameObject _object,
        float _time, float _delayTime, Vector3 _position, 
        Holoville.HOTween.UpdateType _updateType)
    { 
        BBActionForTime _action = BBAction_MoveTo(_object, _time,_delayTime, _position,
            null ,HOTween.defEaseType, _updateType );
        return _action;
    }
    public BBActionForTime BBAction_MoveTo(GameObject _object,
        float _time, float _delayTime, Vector3 _position,
        Core.TweenDelegate.TweenCallback _completeCallback )
    { 
        BBActionForTime _action = BBAction_MoveTo(_object, _time,_delayTime, _position,
            _completeCallback ,HOTween.defEaseType, HOTween.defUpdateType );
        return _action;
    }
    public BBActionForTime BBAction_MoveTo(GameObject _object,
        float _time, float _delayTime, Vector3 _position,
        Holoville.HOTween.EaseType _easeType)
    { 
        BBActionForTime _action = BBAction_MoveTo(_object, _time,_delayTime, _position,
            null ,_easeType, HOTween.defUpdateType );
        return _action;
    }
    /// MOVE BY
    public BBActionForTime BBAction_MoveBy(GameObject _object, float _time, float _delayTime, 
        Vector3 _position,
        Core.TweenDelegate.TweenCallback _completeCallback, 
        Holoville.HOTween.EaseType _easeType, 
        Holoville.HOTween.UpdateType _updateType ){

        BBActionForTime _action = new BBActionForTime();

        _action.cp_actionManager = this;

        _action.actionObject =_object;
        _action.time = _time;
        _action.completeCallback = _completeCallback;
        _action.actionType = BBActionType.MoveBy;

        Tweener _twn= HOTween.To( _object.transform, _time, 
            new TweenParms().Prop("localPosition", _position,true)
            .Ease(_easeType).Delay(_delayTime).UpdateType(_updateType));
        _twn.enabled=false;
        _action.arrayOfTweener.Add(_twn);
        arrayOfActionForTime.Add(_action);
        return _action;
    }

    public BBActionForTime BBAction_MoveBy(GameObject _object,
        float _time, float _delayTime, Vector3 _position)
    { 
        BBActionForTime _action = BBAction_MoveBy(_object, _time,_delayTime, _position,
            null ,HOTween.defEaseType, HOTween.defUpdateType );
        return _action;
    }
    public BBActionForTime BBAction_MoveBy(GameObject _object,
        float _time, float _delayTime, Vector3 _position, 
        Holoville.HOTween.UpdateType _updateType)
    { 
        BBActionForTime _action = BBAction_MoveBy(_object, _time,_delayTime, _position,
            null ,HOTween.defEaseType, _updateType );
        return _action;
    }
    public BBActionForTime BBAction_MoveBy(GameObject _object,
        float _time, float _delayTime, Vector3 _position, 
        Core.TweenDelegate.TweenCallback _completeCallback )
    { 
        BBActionForTime _action = BBAction_MoveBy(_object, _time,_delayTime, _position,
            _completeCallback ,HOTween.defEaseType, HOTween.defUpdateType );
        return _action;
    }
    public BBActionForTime BBAction_MoveBy(GameObject _object,
        float _time, float _delayTime, Vector3 _position,
        Holoville.HOTween.EaseType _easeType)
    { 
        BBActionForTime _action = BBAction_MoveBy(_object, _time,_delayTime, _position,
            null ,_easeType, HOTween.defUpdateType );
        return _action;
    }

    //// ROTATION ////

    /** Create BBAction for ROTATE-qutanternion local
    * @param _object perform action object.
    * @param _time action time.
    * @param _delayTime action delayTime
    * @param _rotation plug-quternion to-value
    * @param _easeType easeType
    * @returns create BBActionForTime
    */
    public BBActionForTime BBAction_RotateTo(GameObject _object, float _time, float _delayTime, 
        Vector3 _rotation, 
        Core.TweenDelegate.TweenCallback _completeCallback, 
        Holoville.HOTween.EaseType _easeType){

        BBActionForTime _action = new BBActionForTime();

        _action.cp_actionManager = this;

        _action.actionObject =_object;
        _action.time = _time;
        _action.completeCallback = _completeCallback;
        _action.actionType = BBActionType.RotationTo;

        Tweener _twn= HOTween.To( _object.transform, _time,
            new TweenParms().Prop("localRotation", new Holoville.HOTween.Plugins.PlugQuaternion(_rotation,false))
            .Ease(_easeType).Delay(_delayTime));
        _twn.enabled=false;
        _action.arrayOfTweener.Add(_twn);
        arrayOfActionForTime.Add(_action);
        return _action;
    }
    // no easeType
    public BBActionForTime BBAction_RotateTo(GameObject _object,
        float _time, float _delayTime, Vector3 _rotation)
    { 
        BBActionForTime _action = BBAction_RotateTo(_object, _time,_delayTime, _rotation,
            null ,HOTween.defEaseType );
        return _action;
    }
    // no easeType
    public BBActionForTime BBAction_RotateTo(GameObject _object,
        float _time, float _delayTime, Vector3 _rotation, 
        Core.TweenDelegate.TweenCallback _completeCallback )
    { 
        BBActionForTime _action = BBAction_RotateTo(_object, _time,_delayTime, _rotation,
            _completeCallback ,HOTween.defEaseType);
        return _action;
    }
    // no completeCallback
    public BBActionForTime BBAction_RotateTo(GameObject _object,
        float _time, float _delayTime, Vector3 _rotation,
        Holoville.HOTween.EaseType _easeType)
    { 
        BBActionForTime _action = BBAction_RotateTo(_object, _time,_delayTime, _rotation,
            null ,_easeType );
        return _action;
    }
    /// ROTATION BY ////
    public BBActionForTime BBAction_RotateBy(GameObject _object, float _time, float _delayTime, 
        Vector3 _rotation, 
        Core.TweenDelegate.TweenCallback _completeCallback, 
        Holoville.HOTween.EaseType _easeType){

        BBActionForTime _action = new BBActionForTime();

        _action.cp_actionManager = this;

        _action.actionObject =_object;
        _action.time = _time;
        _action.completeCallback = _completeCallback;
        _action.actionType = BBActionType.RotationBy;

        Tweener _twn= HOTween.To( _object.transform, _time, 
            new TweenParms().Prop("localRotation", new Holoville.HOTween.Plugins.PlugQuaternion(_rotation,true))
            .Ease(_easeType).Delay(_delayTime));
        _twn.enabled=false;
        _action.arrayOfTweener.Add(_twn);
        arrayOfActionForTime.Add(_action);
        return _action;
    }

    public BBActionForTime BBAction_RotateBy(GameObject _object,
        float _time, float _delayTime, Vector3 _rotation)
    { 
        BBActionForTime _action = BBAction_RotateBy(_object, _time,_delayTime, _rotation,
            null ,HOTween.defEaseType );
        return _action;
    }
    public BBActionForTime BBAction_RotateBy(GameObject _object,
        float _time, float _delayTime, 
        Vector3 _rotation, 
        Core.TweenDelegate.TweenCallback _completeCallback )
    { 
        BBActionForTime _action = BBAction_RotateBy(_object, _time,_delayTime, _rotation,
            _completeCallback ,HOTween.defEaseType );
        return _action;
    }
    public BBActionForTime BBAction_RotateBy(GameObject _object,
        float _time, float _delayTime, Vector3 _rotation,
        Holoville.HOTween.EaseType _easeType)
    { 
        BBActionForTime _action = BBAction_RotateBy(_object, _time,_delayTime, 
            _rotation,
            null ,_easeType );
        return _action;
    }

    //// SCALE ////

    public BBActionForTime BBAction_ScaleTo(GameObject _object, 
        float _time, float _delayTime, 
        Vector3 _scale, 
        Core.TweenDelegate.TweenCallback _completeCallback, 
        Holoville.HOTween.EaseType _easeType){

        BBActionForTime _action = new BBActionForTime();

        _action.cp_actionManager = this;

        _action.actionObject =_object;
        _action.time = _time;
        _action.completeCallback = _completeCallback;
        _action.actionType = BBActionType.ScaleTo;

        Tweener _twn= HOTween.To( _object.transform, _time, 
            new TweenParms().Prop("localScale", _scale)
            .Ease(_easeType).Delay(_delayTime));
        _twn.enabled=false;
        _action.arrayOfTweener.Add(_twn);
        arrayOfActionForTime.Add(_action);
        return _action;
    }

    public BBActionForTime BBAction_ScaleTo(GameObject _object,
        float _time, float _delayTime, Vector3 _scale)
    { 
        BBActionForTime _action = BBAction_ScaleTo(_object, _time,_delayTime, _scale,
            null ,HOTween.defEaseType );
        return _action;
    }
    public BBActionForTime BBAction_ScaleTo(GameObject _object,
        float _time, float _delayTime, 
        Vector3 _scale, 
        Core.TweenDelegate.TweenCallback _completeCallback )
    { 
        BBActionForTime _action = BBAction_ScaleTo(_object, _time,_delayTime, _scale,
            _completeCallback ,HOTween.defEaseType );
        return _action;
    }
    public BBActionForTime BBAction_ScaleTo(GameObject _object,
        float _time, float _delayTime, Vector3 _scale,
        Holoville.HOTween.EaseType _easeType)
    { 
        BBActionForTime _action = BBAction_ScaleTo(_object, _time,_delayTime, _scale,
            null ,_easeType );
        return _action;
    }

    public BBActionSequence BBAction_Blink(GameObject _object, 
        float _inTime, int _blinkCountPerInTime, int _totalBlinkCount,
        BBActionManager.BBActionGraphicType _graphicType)
    {
        float _time_for_off_or_on= _inTime/ (_blinkCountPerInTime* 2f);

        BBActionForTime _fadeOff =
            BBAction_FadeTo(_object,0.01f,_time_for_off_or_on, 0,_graphicType);

        BBActionForTime _fadeOn =
            BBAction_FadeTo(_object,0.01f,_time_for_off_or_on, 1,_graphicType);

        BBActionSequence _seq= BBAction_Sequence(_fadeOff,_fadeOn);
        _seq.SetLoopCount(_totalBlinkCount);

        return _seq;
    }

    //// ---Special---- ////

    // all target type must be set Tweener class,
    // tweening for all types of value 
    // tweening system use reflection when set value to tweener
    public BBActionForTime BBAction_ValueTween(object _object, 
        float _time, float _delayTime, string _propertyName,  object _propertyToValue, 
        Core.TweenDelegate.TweenCallback _completeCallback, 
        Holoville.HOTween.EaseType _easeType){

        BBActionForTime _action = new BBActionForTime();

        _action.cp_actionManager = this;

        _action.actionObject =_object;
        _action.time = _time;
        _action.completeCallback = _completeCallback;
        _action.actionType = BBActionType.ValueTween;

        Tweener _twn= HOTween.To( _object, _time, 
            new TweenParms().Prop(_propertyName, _propertyToValue)
            .Ease(_easeType)
            .Delay(_delayTime));
        _twn.enabled=false;
        _action.arrayOfTweener.Add(_twn);
        arrayOfActionForTime.Add(_action);
        return _action;
    }
    // no easeType -> easeType as Linear
    public BBActionForTime BBAction_ValueTween(object _object, 
        float _time, float _delayTime, string _propertyName, 
        object _propertyToValue, 
        Core.TweenDelegate.TweenCallback _completeCallback){
        BBActionForTime _action = BBAction_ValueTween(_object, _time,_delayTime, 
            _propertyName, _propertyToValue,_completeCallback,Holoville.HOTween.EaseType.Linear);
        return _action;
    }

    /**Sequence Action
     * Squence one or more BBAction for time by orderly. 
     * @params _BBActionForTime perform sequentially to _BBActionForTime
     * @returns BBActionSequence for more control 
     * <code>  
     * BBActionForTime _action = BBAction_FadeFromTo(_grpObj, 1f, .1f, 0f, 1f, 
     *                                      null);
     * BBActionForTime _action2 = BBAction_FadeFromTo(_grpObj, 1f, 0f, 1f, 0f, 
     *                                       null);
     * BBActionSequence _seq=BBAction_Sequence(_action1, _action2);
     * _seq.SetCompleteCallback(delegate() { Debug.Log("SSeq Action Finish"); })    ;
     * </code>
     * makeing sequence action like that ' _action1 and _action2 and setting step into callback'
     * that is all.
     */
    public BBActionSequence BBAction_Sequence(params BBActionForTime[] _actions){
        BBActionSequence _seqAction= new BBActionSequence();
        _seqAction.cp_bbActionManager=this;
        foreach(BBActionForTime _action in _actions){
            _seqAction.AddAction(_action);
        }
        arrayOfSequenceAction.Add(_seqAction);
        return _seqAction;	
    } 

    // A target is gone when it is null or an engine object that was destroyed.
    static bool IsTargetGone(object _object){
        return _object==null || _object is Object && (Object)_object==null;
    }

    /** check and clear the action
     * in Invoke Method CheckAndDestroyAction
     */
    void CheckAndDestroyAction(){
        ACTION_CNT_GENERAL= arrayOfActionForTime.Count;
        ACTION_CNT_SEQ= arrayOfSequenceAction.Count;

        for(int i=arrayOfActionForTime.Count-1; i>=0;i--){
            BBActionForTime _action= arrayOfActionForTime[i];

            // When the object disappear within Action time.  ex) a Bullet < 1 Sec
            if(IsTargetGone(_action.actionObject)){ // OBJECT INVALID- remove- OBJECT DISAPEAR WITHIN ACTION TIME
                arrayOfActionForTime.Remove(_action);			
            }
            else{ // OBJECT is exist - then Refer Loop Count 
                if(_action.sequenceLoopCount != 0){ // Maybe Indefinite Loop - Infinitive - Keep
                    continue;// Infinite Loop is defined -1 
                }
                bool _isFinishedTweenng= _action.IsFinishTweenng(); // action Finish??
                if(_isFinishedTweenng){ // YES - remove.						
                    arrayOfActionForTime.Remove(_action);
                }
            }
        }
        for(int i=arrayOfSequenceAction.Count-1; i>=0;i--){
            BBActionSequence _seqAction= arrayOfSequenceAction[i];
            if(_seqAction.isFinishAction){
                arrayOfSequenceAction.Remove(_seqAction);
            }
            else{
                bool _isTargetExist=false;
                foreach(BBActionForTime _forTimeAction in _seqAction.arrayOfBBActionForTime){
                    if(!IsTargetGone(_forTimeAction.actionObject)){
                        _isTargetExist=true;
                        break;
                    }
                }
                if(_isTargetExist==false){
                    arrayOfSequenceAction.Remove(_seqAction);
                    Debug.Log("시퀀스액션에들어있는 액션들을 실행중인 오브젝트가 제거되었을때 지워준다");
                }
                else{
                }
            }
        }
    }



}

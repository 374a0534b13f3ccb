/*
 * An update prompt. Show activates the popup, plays the open sound and grows the window from half
 * to full size. PushedUpdate opens the game's store page on Android. Hide tells listeners that the
 * UpdatePopup kind closed, then deactivates the popup.
 */
using UnityEngine;
using Holoville.HOTween;

public class UpdatePopup : MonoBehaviour
{
    public GameObject popupWindowObj;
    public PopupLayer cp_popupLayer;

    public event System.Action<PopupLayer.KindOfPopupWindow> WhenPopupWindowClose;

    private BBActionManager cp_ActionManager;
    
    void Awake()
    {
        cp_ActionManager = BBActionManager.shared();
    }

    
    void Start()
    {
        
    }
    
    void Update()
    {
        
    }

    public void Show ()
    {
        this.gameObject.SetActive (true);

        cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();

        // The scale is reset to half on every Show, so the 0.4-second ease-out-back tween always
        // grows from the same size, even on repeated opens.
        popupWindowObj.transform.localScale = new Vector3(0.5f,0.5f,1);
        BBActionForTime action = cp_ActionManager.BBAction_ScaleTo( popupWindowObj , 0.4f , 0 , new Vector3(1,1,1) , EaseType.EaseOutBack );
        action.RunAction();
    }

    public void Hide ()
    {
        if (this.WhenPopupWindowClose != null) { 
            this.WhenPopupWindowClose(PopupLayer.KindOfPopupWindow.UpdatePopup);
        }



        this.gameObject.SetActive (false);

    }

    public void PushedUpdate ()
    {
        cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();

        BBDebug.Log ("###################### Go Update!!! AppStore~");
        
        // 구글 플레이스토어 마켓. 여기에 들어가면 게임에 대한 정보를 보여준다.
        if (Application.platform == RuntimePlatform.Android) {
            // On other platforms the button only plays its click sound and logs.
            Application.OpenURL ("market://details?id=" + DF.Market_GamePackageName_ForAndroid);
        }
    }


}

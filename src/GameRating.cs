/*
 * Shows and hides a rating pop-up by toggling its own GameObject; agreeing opens the store page,
 * then hides it.
 */
using UnityEngine;

public class GameRating : MonoBehaviour {
    private SoundManager cp_soundManager;

    // Use this for initialization
    void Start() {

    }

    void Awake() {
        // Needs an object tagged SoundManager in the scene, or this line throws.
        cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
    }

    // Update is called once per frame
    void Update() {

    }

    public void ClosePopup() {
        gameObject.SetActive(false);
    }

    public void GoRating() {

        Application.OpenURL("market://details?id=" + DF.Market_GamePackageName_ForAndroid);
        ClosePopup();
    }


	public void Show() {
        gameObject.SetActive(true);
    }

}

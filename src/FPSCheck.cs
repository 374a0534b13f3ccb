/*
 * In debug mode only, writes the text from XGUI.xLabelFPS(0.3f) to a label on every GUI pass and
 * advances the shared XGUIAbstract.timePassed once per physics step; in other modes the object
 * destroys itself.
 */
using UnityEngine;

public class FPSCheck : MonoBehaviour
{
    //UI Key Input Area
    public UILabel cp_labelOfFPS;

    //Instance Initialization
    public FPSCheck()
    {
    }

    //For Initialization with Game Object
    void Awake()
    {
        if (DF.IsDebugMode == false)
        {
            Destroy(gameObject);
        }
    }

    //For SetUp just before rendering
    void Start()
    {
    }

    //OnGUI
    public void OnGUI()
    {
        cp_labelOfFPS.text = XGUI.xLabelFPS(0.3f);
    }

    public void FixedUpdate()
    {
        XGUIAbstract.timePassed++;
    }
}

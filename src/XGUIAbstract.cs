/*
 * Holds static timing state shared by subclasses: a physics step length cached on first read, and
 * an elapsed total that counts physics steps as seconds.
 */
using UnityEngine;

/// <summary>
/// Abstract base class of XGUI.
/// </summary>
public abstract class XGUIAbstract
{
    private static float? _fixedDeltaTime;
    protected static float fixedDeltaTime
    {
        get
        {
            if (_fixedDeltaTime == null)
            {
                // Read only once, so later changes to Time.fixedDeltaTime are not reflected here.
                _fixedDeltaTime = Time.fixedDeltaTime;
            }
            return _fixedDeltaTime.Value;
        }
    }

    //FPS
    protected static float framesPerSecond;
    private static float _timePassed = 0;
    public static float timePassed
    {
        get
        {
            return _timePassed;
        }
        set
        {
            // The assigned value is only a signal: 0 resets the total, and any other value adds
            // one cached step, so with a 0.02 step three timePassed++ calls give 0.06.
            _timePassed = (value == 0) ? 0 : _timePassed + fixedDeltaTime;
        }
    }
    protected static int framesPassed;
}

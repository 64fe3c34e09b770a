/*
 * Keeps the Vuforia camera in continuous autofocus. Start registers a callback that sets the mode
 * once Vuforia has started, and the mode is set again on resume from pause. The mVuforiaStarted
 * flag stops that resume path from running before the first start.
 */
using UnityEngine;
using Vuforia;

public class CameraFocus : MonoBehaviour
{ 
    private bool mVuforiaStarted;

    void Start()
    {
        VuforiaARController vuforia = VuforiaARController.Instance;
        vuforia.RegisterVuforiaStartedCallback(OnVuforiaStarted);
    }

    private void OnVuforiaStarted()
    {
        mVuforiaStarted = true;
        SetAutofocus();
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause && mVuforiaStarted)
        {
            SetAutofocus();
        }
    }

    private void SetAutofocus()
    {
        if (CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO))
        {
        }
    }
}

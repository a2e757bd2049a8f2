/*
 * Base behaviour for demo scenes: each scene load uncaps the frame rate, keeps the screen awake
 * and fades in from black, Escape fades to black before loading the menu scene, and Menu or Return
 * toggles visible for subclasses.
 */
using UnityEngine;

public abstract class SS_DemoGUI : MonoBehaviour {
    
    protected virtual void OnLevelWasLoaded(int level) {
        Application.targetFrameRate = 10000;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        SS_CameraFade.StartAlphaFade( Color.black, true, 0.5f, 0.5f);
    }
    protected virtual void OnDestroy() {
        // Restores the system sleep setting that was changed on scene load.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }
    // Use this for initialization
    protected virtual void Start ()
    {
        useGUILayout = false;
    }
    protected bool visible = true;
    public Texture2D Logo;
	
	// Update is called once per frame
	protected virtual void Update () {
        if(Input.GetKeyDown(KeyCode.Escape))
            SS_CameraFade.StartAlphaFade( Color.black, false, 0.5f, 0, ()=>Application.LoadLevel("SS_Menu") );
        if(Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Return))
            visible = !visible;
    }
}

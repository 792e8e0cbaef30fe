/*
 * Switches between two cameras. Start sets cameraSwitch from whether MainCamera is active, and
 * each ChangeCameraFun call turns on the other camera and flips the flag, so exactly one camera is
 * on after any call.
 */
using UnityEngine;

public class changeCamera : MonoBehaviour
{
   public GameObject MainCamera;
    public GameObject DriverCamera;
    /// <summary>
    /// True while MainCamera is the one shown.
    /// </summary>
    private bool cameraSwitch = true;
    // Start is called before the first frame update
    void Start()
    {
        if (MainCamera.activeSelf)
        {
            cameraSwitch = true;
        }
        else
        {
            cameraSwitch = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ChangeCameraFun()
    {
        if (cameraSwitch)
        {
            MainCamera.SetActive(false);
            DriverCamera.SetActive(true);
            cameraSwitch = false;
        }
        else
        {
            MainCamera.SetActive(true);
            DriverCamera.SetActive(false);
            cameraSwitch = true;
        }
       
        
    }
}

/*
 * Start logs each webcam device name and creates a WebCamTexture for the device named
 * "OBS-Camera". It shows that texture as this object's renderer main texture and starts playback.
 */
using System.Diagnostics;
using Leguar.TotalJSON;
using UnityEngine;
using UnityEngine.UI;

public class webcam : MonoBehaviour
{
    private const string FILE_PATH = "C:\\OBSCommand\\recordingstatus.json";
    private void Start()
    {
        WebCamDevice[] devices = WebCamTexture.devices;
        WebCamTexture webcamTexture = new WebCamTexture("OBS-Camera");

        for (int i = 0; i < devices.Length; i++)
        {
            UnityEngine.Debug.Log(devices[i].name);
        }
        GetComponent<Renderer>().material.mainTexture = webcamTexture;
        webcamTexture.Play();
    }
}

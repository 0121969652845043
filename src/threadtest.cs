/*
 * Start runs StartDownloadSpeed on a new background thread. That method launches speedtest.exe,
 * reads its whole output before waiting for exit, and stores the trimmed text between "Download:"
 * and "Upload:" in DownloadSpeed. mythread1 only sets the label text.
 */
using System;
using System.Diagnostics;
using System.Threading;
using TMPro;
using UnityEngine;


public class threadtest : MonoBehaviour
{

    public TMP_Text TextCB;
    public string DownloadSpeed
    {
        get;
        set;
    }
    public void mythread1()
    {
        for (int i = 0; i < 3; i++)
                {
                    TextCB.text = "YAHHHHHHHHHHHHHHH";
                }
    }

    public void StartDownloadSpeed()
    {

        string output = string.Empty;

        Process p = new Process
        {
            StartInfo =
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "C:\\OBSCommand\\speedtest.exe"
            }
        };
        p.Start();
        // do not wait for the child process to exit before    
        // reading to the end of its redirected stream.    
        // read the output stream first and then wait.    
        output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        // For example, "Download: 93.10 Mbps\n Upload: 40 Mbps" gives "93.10 Mbps". Output without
        // "Download:" makes the [1] index throw on the background thread.
        output = output.Split(new string[] { "Download:" }, StringSplitOptions.None)[1];
        output = output.Split(new string[] { "Upload:" }, StringSplitOptions.None)[0].Trim();
        Console.WriteLine(output);
        DownloadSpeed = output;
    }
    void Start()
    {
        Thread thread = new Thread(new ThreadStart(StartDownloadSpeed));
        thread.Start();
    }
}

using System;
using System.Diagnostics;
using System.Threading;
using TMPro;
using UnityEngine;

public class SpeedTestClass : MonoBehaviour
{
    public string DownloadSpeed
    {
        get;
        set;
    }

    /// <summary>
    /// Runs the speed test on a worker thread so the Unity main thread is not blocked;
    /// DownloadSpeed is set from that thread, not the main one.
    /// </summary>
    public void StartDownloadSpeed()
    {
        Thread thread = null;
        Process p = null;
        string output = string.Empty;
        thread = new Thread(delegate()
        {
            try
            {
                p = new Process();
                //redirect the output stream of the child process.    
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.FileName = "C:\\OBSCommand\\speedtest.exe";
                p.Start();
                // do not wait for the child process to exit before    
                // reading to the end of its redirected stream.    
                // read the output stream first and then wait.    
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // Takes the text between "Download:" and "Upload:" in the tool output; if
                // "Download:" is absent, index 1 throws and the catch ends the thread.
                output = output.Split(new string[] { "Download:" }, StringSplitOptions.None)[1];
                output = output.Split(new string[] { "Upload:" }, StringSplitOptions.None)[0].Trim();
                Console.WriteLine(output);
                DownloadSpeed = output;
            }
            catch (Exception)
            {
                if (thread != null)
                {
                    thread.Abort();
                }
            }
            finally
            {
                // The process is disposed whether parsing succeeded or threw.
                if (p != null)
                {
                    p.Dispose();
                }
            }
        });

        thread.Start();
    }

}

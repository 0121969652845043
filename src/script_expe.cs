/*
 * Drives a multi-page Unity screen with two list pages, a stream page and a debug page. Each page
 * is shown by first hiding everything through DesactivationBoutons and then enabling its own set;
 * the last list or stream page is remembered in PlayerPrefs under "page" so Retour_from_debug can
 * return to it. Recording and streaming are controlled by writing OBSCommand.exe command lines to
 * a hidden cmd.exe and blocking until it exits. Their status is read back by redirecting that
 * tool's output into a JSON file, trimming it and parsing it with TotalJSON. A coroutine writes
 * the current time into this cbid's studio row every 20 seconds, and the debug page pings hosts
 * and launches a speed-test program whose results the getinfos coroutine polls from two text
 * files.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using Leguar.TotalJSON;
using System.Text;
using System.IO;
using System.Net.NetworkInformation;
using MySql.Data.MySqlClient;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class script_expe : MonoBehaviour
{
    // dossier qui vas recuperer les infos de chaque box
    private string path_download = "c:\\OBSCommand\\download.txt";
    /// <summary>
    /// Read together with path_download by getinfos every three seconds; a download file holding
    /// exactly "0" is taken to mean no result yet.
    /// </summary>
    private string path_upload = "c:\\OBSCommand\\upload.txt";

    //id de la cb
    public int cbid;
    //adresse du serveur de la bdd
    public string server = "172.16.69.99";
    /// <summary>
    /// Timestamp last sent by updatetime, in the "yyyy-MM-dd HH:mm:ss" form written into
    /// studio.lastuptime.
    /// </summary>
    private string lastuptime;

    public GameObject Page_CB_1;
    public GameObject Page_CB_1_1;
    public GameObject Page_CB_2;
    public GameObject Webcam;
    public GameObject resultat_OK_speed_connection;
    public GameObject resultat_NOTOK_speed_connection;
    public GameObject resultat_OK_connection;
    public GameObject resultat_NOTOK_connection;
    

    public GameObject Loading_speed_connection;
    public GameObject connection_result;
    public GameObject Loading_connection;

    public GameObject cadre_speedconnection_download;
    public GameObject cadre_speedconnection_dupload;


    //ecran Stream
    public GameObject Page_CB_STREAM;

    //ecran DEBUG
    public GameObject Page_CB_DEBUG;

    public GameObject Bouton_debug;
    public GameObject Bouton_debug_speed;
    public GameObject Bouton_debug_connection;


    public GameObject Bouton_Go_stream;
    public GameObject Bouton_retour_from_stream;
    public GameObject Bouton_PLAY;
    public GameObject Bouton_PAUSE;

    public GameObject Bouton_StartRecording;
    public GameObject Bouton_StopRecording;

    public GameObject Button_next_gauche;
    public GameObject Button_next_droite;
    public GameObject Plane_fond;

    //statut connexion stream
    public TMP_Text Text_status_live;
    public TMP_Text Text_status;

    //debug
    public TMP_Text Text_download;
    public TMP_Text Text_upload;
    public TMP_Text Text_result_internet;
    public TMP_Text Text_result_media;
    public TMP_Text Text_result_ports;

    /// <summary>
    /// Must stay equal to the file named after "&gt;" in Test_recording_status's command line,
    /// because that redirect writes the file this constant then truncates and reads; the streaming
    /// path below has the same pairing with Test_streaming_status.
    /// </summary>
    private const string RECORDING_STATUS_PATH = "C:\\OBSCommand\\recordingstatus.json";
    private const string STREAMING_STATUS_PATH = "C:\\OBSCommand\\streamingstatus.json";
    /// <summary>
    /// Sends one heartbeat at once, then starts the 20-second loop. The string form of
    /// StartCoroutine passes cbid as the coroutine's single argument. List page 1 is the first page
    /// shown.
    /// </summary>
    private void Start()
    {
        updatetime(cbid);
        StartCoroutine("updatelastupime", cbid);
        Slide_CB_LIST_1();
    }
    /// <summary>
    /// Baseline for every page switch. It stops the getinfos polling, which StopCoroutine by name
    /// can do because Test_speed starts it by the same name. It then hides all panels, buttons and
    /// results, so each Slide_ method only has to enable what its own page shows.
    /// </summary>
    public void DesactivationBoutons()
    {
        StopCoroutine("getinfos");
        Page_CB_1.SetActive(false);
        Page_CB_1_1.SetActive(false);
        Page_CB_2.SetActive(false);
        Page_CB_STREAM.SetActive(false);
        Bouton_debug.SetActive(false);
        Bouton_Go_stream.SetActive(false);
        Webcam.SetActive(false);
        Bouton_retour_from_stream.SetActive(false);
        Bouton_PAUSE.SetActive(false);
        Bouton_PLAY.SetActive(false);
        Button_next_gauche.SetActive(false);
        Button_next_droite.SetActive(false);
        Bouton_StartRecording.SetActive(false);
        Bouton_StopRecording.SetActive(false);
        Page_CB_DEBUG.SetActive(false);
        Plane_fond.SetActive(false);
        Bouton_debug_speed.SetActive(false);
        Loading_speed_connection.SetActive(false);
        Loading_connection.SetActive(false);
        cadre_speedconnection_download.SetActive(false);
        cadre_speedconnection_dupload.SetActive(false);
        Text_download.gameObject.SetActive(false);
        Text_upload.gameObject.SetActive(false);
        resultat_OK_speed_connection.SetActive(false);
        resultat_NOTOK_speed_connection.SetActive(false);
        resultat_OK_connection.SetActive(false);
        resultat_NOTOK_connection.SetActive(false);
        Bouton_debug_connection.SetActive(false);
        connection_result.SetActive(false);
    }
    public void Slide_CB_LIST_1()
    {
        DesactivationBoutons();
        Page_CB_1.SetActive(true);
        Page_CB_1_1.SetActive(true);
        Bouton_debug.SetActive(true);
        Bouton_Go_stream.SetActive(true);
        Button_next_gauche.SetActive(true);
        Button_next_droite.SetActive(true);
        // Read back by Retour_from_debug. Slide_Debug writes nothing here, so the value keeps the
        // last list or stream page.
        PlayerPrefs.SetString("page", "1");
    }
    public void Slide_CB_LIST_2()
    {
        DesactivationBoutons();
        Page_CB_1.SetActive(true);
        Page_CB_2.SetActive(true);
        Bouton_debug.SetActive(true);
        Bouton_Go_stream.SetActive(true);
        Button_next_gauche.SetActive(true);
        Button_next_droite.SetActive(true);
        PlayerPrefs.SetString("page", "2");
    }
    public void change_slide()
    {
        // Page_CB_1_1 is only enabled by Slide_CB_LIST_1, so its state tells whether page 1 is
        // showing; from page 2 or any other page this goes to page 1.
        if(Page_CB_1_1.activeSelf == true)
        {
            Slide_CB_LIST_2();
        }
        else
        {
            Slide_CB_LIST_1();
        }
    }
    public void Slide_Stream()
    {
        DesactivationBoutons();
        Bouton_debug.SetActive(true);
        Webcam.SetActive(true);
        Page_CB_STREAM.SetActive(true);
        Bouton_retour_from_stream.SetActive(true);
        Bouton_PLAY.SetActive(true);
        Bouton_StartRecording.SetActive(true);
        // PLAY and StartRecording are shown as defaults; these two queries then swap in PAUSE or
        // StopRecording when the tool reports the stream or recording as running.
        Test_recording_status();
        Test_streaming_status();
        PlayerPrefs.SetString("page", "stream");
    }
    public void Slide_Debug()
    {
        DesactivationBoutons();
        StopCoroutine("getinfos");
        Page_CB_DEBUG.SetActive(true);
        Bouton_debug_speed.SetActive(true);
        Bouton_debug_connection.SetActive(true);
        Plane_fond.SetActive(true);
    }

    /// <summary>
    /// Waits 20 seconds before each call, so the first update from this loop comes 20 seconds after
    /// Start's immediate one. It runs until the GameObject is deactivated or the component
    /// destroyed.
    /// </summary>
    private IEnumerator updatelastupime(int cbid)
    {
        while (true)
        {
            yield return new WaitForSeconds(20f);
            updatetime(cbid);
        }
    }
    /// <summary>
    /// Opens a fresh connection on each call and sets lastuptime and live = 1 on the studio row
    /// whose cbid matches, both passed as parameters. A MySqlException is swallowed, so a failed
    /// heartbeat changes nothing on screen and the next call retries 20 seconds later.
    /// </summary>
    public void updatetime(int cbid)
    {
        lastuptime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        MySqlConnection BDD = new MySqlConnection("SERVER=" + server + "; DATABASE=renvevik; UID=streamuser; PASSWORD=<password>");
        try
        {
            BDD.Open();
            string query = "UPDATE studio SET lastuptime = @lastuptime, live = 1 WHERE cbid = @cbid";
            MySqlCommand myCommand = new MySqlCommand(query, BDD);
            myCommand.Parameters.AddWithValue("@lastuptime", lastuptime);
            myCommand.Parameters.AddWithValue("@cbid", cbid.ToString());
            myCommand.ExecuteNonQuery();
        }
        catch (MySqlException)
        {
        }

        BDD.Close();
    }
 
    /// <summary>
    /// The buttons swap before the command runs, and the status query at the end then corrects them
    /// from what the tool reports.
    /// </summary>
    public void StartRecording()
    {
        Bouton_StartRecording.SetActive(false);
        Bouton_StopRecording.SetActive(true);

        Process cmd = new Process
        {
            StartInfo =
            {
                FileName = "cmd.exe",
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                UseShellExecute = false
            }
        };
        cmd.Start();
        // cmd.exe runs the line written to its standard input. Flushing and then closing that
        // input ends the shell after this one command, which lets WaitForExit return. The wait
        // runs on the calling thread, so Unity's frame stalls until the tool finishes.
        cmd.StandardInput.WriteLine("C:\\OBSCommand\\OBSCommand.exe /server=127.0.0.1:4444 /password=\" /profile=\" /command=StartRecording");
        cmd.StandardInput.Flush();
        cmd.StandardInput.Close();
        cmd.WaitForExit();
        Test_recording_status();//verifier l'état du REC dès le clic
    }

    /// <summary>
    /// Same pattern as StartRecording but with no status query afterwards, so the swapped buttons
    /// are not checked against the tool's answer.
    /// </summary>
    public void StopRecording()
    {
        Bouton_StartRecording.SetActive(true);
        Bouton_StopRecording.SetActive(false);

        Process cmd = new Process
        {
            StartInfo =
            {
                FileName = "cmd.exe",
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                UseShellExecute = false
            }
        };
        cmd.Start();
        cmd.StandardInput.WriteLine("C:\\OBSCommand\\OBSCommand.exe /server=127.0.0.1:4444 /password=\" /profile=\" /command=StopRecording");
        cmd.StandardInput.Flush();
        cmd.StandardInput.Close();
        cmd.WaitForExit();
    }

    /// <summary>
    /// Shows the ON state before sending the command; Test_streaming_status then resets the buttons
    /// and label from the reported status.
    /// </summary>
    public void StartStreaming()
    {
        Bouton_PAUSE.SetActive(true);
        Bouton_PLAY.SetActive(false);
        Text_status.text = "ON";
        Text_status.color = Color.green;
        Process cmd = new Process
        {
            StartInfo =
            {
                FileName = "cmd.exe",
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                UseShellExecute = false
            }
        };
        cmd.Start();
        cmd.StandardInput.WriteLine("C:\\OBSCommand\\OBSCommand.exe /server=127.0.0.1:4444 /password=\" /profile=\" /command=StartStreaming");
        cmd.StandardInput.Flush();
        cmd.StandardInput.Close();
        cmd.WaitForExit();
        Test_streaming_status();
    }
    /// <summary>
    /// Shows the OFF state and sends StopStreaming; like StopRecording, it does not read the status
    /// back.
    /// </summary>
    public void StopStreaming()
    {
        Bouton_PAUSE.SetActive(false);
        Bouton_PLAY.SetActive(true);
        Text_status.text = "OFF";
        Text_status.color = Color.red;
        Process cmd = new Process
        {
            StartInfo =
            {
                FileName = "cmd.exe",
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                UseShellExecute = false
            }
        };
        cmd.Start();
        cmd.StandardInput.WriteLine("C:\\OBSCommand\\OBSCommand.exe /server=127.0.0.1:4444 /password=\" /profile=\" /command=StopStreaming");
        cmd.StandardInput.Flush();
        cmd.StandardInput.Close();
        cmd.WaitForExit();
    }

    /// <summary>
    /// Reads the whole trimmed status file and parses it with TotalJSON. A missing file makes the
    /// StreamReader throw FileNotFoundException, which ends Test_recording_status.
    /// </summary>
    private JSON loadRecordingStatusFile()
    {
        // Load JSON from local file as string
        StreamReader reader = new StreamReader(RECORDING_STATUS_PATH);
        string rawJsonStringFromFile = reader.ReadToEnd();
        reader.Close();

        // Convert that string to JSON object. This kind of objects are dynamically created
        return JSON.ParseString(rawJsonStringFromFile);
    }
    /// <summary>
    /// Maps the "isRecording" boolean onto the button pair: true shows StopRecording and false
    /// shows StartRecording, so exactly one of the two is visible after a successful read.
    /// </summary>
    private void ParseRecordingStatus(JSON status)
    {
        // Inbound JSON can not be modified
        status.SetProtected();

        // Print JSON to Unity Editor console
        status.DebugInEditor("FB User JSON");

        // get infos recording status
        bool isRecording = status.GetBool("isRecording");

        if (isRecording == true)
        {
            Bouton_StartRecording.SetActive(false);
            Bouton_StopRecording.SetActive(true);
        }
        else if (isRecording == false)
        {
            Bouton_StartRecording.SetActive(true);
            Bouton_StopRecording.SetActive(false);
        }
    }

    public void Test_recording_status()
    {
        //recupération du json pour le statu son enregistrement 
        Process cmdinfo = new Process
        {
            StartInfo =
            {
                FileName = "cmd.exe",
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                UseShellExecute = false
            }
        };
        cmdinfo.Start();
        //test recording    
        cmdinfo.StandardInput.WriteLine("C:\\OBSCommand\\OBSCommand.exe /server=127.0.0.1:4444 /password=\" /profile=\" /command=GetRecordingStatus > C:\\OBSCommand\\recordingstatus.json");
        cmdinfo.StandardInput.Flush();
        cmdinfo.StandardInput.Close();
        cmdinfo.WaitForExit();

        //suppression des 4 derniers characters du json
        using (FileStream file = new FileStream(RECORDING_STATUS_PATH, FileMode.Open,FileAccess.ReadWrite))
        {
            file.Seek(-1, SeekOrigin.End);
            // Drops the file's last 4 bytes before parsing, for example 104 bytes become 100. A
            // file shorter than 4 bytes makes SetLength throw ArgumentOutOfRangeException.
            file.SetLength(file.Length - 4);
            file.Close();
        }


        //recuperation nouvelle valeur
        JSON loadedJSON = loadRecordingStatusFile();

        // parsing du json
        ParseRecordingStatus(loadedJSON);
    }

    /// <summary>
    /// Streaming counterpart of loadRecordingStatusFile, reading STREAMING_STATUS_PATH instead.
    /// </summary>
    private JSON loadStreamingStatusFile()
    {
        // Load JSON from local file as string
        StreamReader reader = new StreamReader(STREAMING_STATUS_PATH);
        string rawJsonStringFromFile = reader.ReadToEnd();
        reader.Close();

        // Convert that string to JSON object. This kind of objects are dynamically created
        return JSON.ParseString(rawJsonStringFromFile);
    }
    /// <summary>
    /// Maps "streaming" onto PAUSE or PLAY and the ON or OFF label, green when live and red
    /// otherwise. These are the same states StartStreaming and StopStreaming set directly.
    /// </summary>
    private void ParseStreamingStatus(JSON status)
    {
        // Inbound JSON can not be modified
        status.SetProtected();

        // Print JSON to Unity Editor console
        status.DebugInEditor("FB User JSON");

        // get infos streaming status
        bool Streaming = status.GetBool("streaming");

        if (Streaming == true)
        {
            Bouton_PAUSE.SetActive(true);
            Bouton_PLAY.SetActive(false);
            Text_status.text = "ON";
            Text_status.color = Color.green;
        }
        else if (Streaming == false)
        {
            Bouton_PAUSE.SetActive(false);
            Bouton_PLAY.SetActive(true);
            Text_status.text = "OFF";
            Text_status.color = Color.red;
        }
    }
    /// <summary>
    /// Same four steps as Test_recording_status: write the GetStreamingStatus output into the file,
    /// wait, drop 4 bytes, then load and parse.
    /// </summary>
    public void Test_streaming_status()
    {
        //recupération du json pour le statut du streaming
        Process cmdinfo = new Process
        {
            StartInfo =
            {
                FileName = "cmd.exe",
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                UseShellExecute = false
            }
        };
        cmdinfo.Start();
        //test streaming    
        cmdinfo.StandardInput.WriteLine("C:\\OBSCommand\\OBSCommand.exe /server=127.0.0.1:4444 /password=\" /profile=\" /command=GetStreamingStatus > C:\\OBSCommand\\streamingstatus.json");
        cmdinfo.StandardInput.Flush();
        cmdinfo.StandardInput.Close();
        cmdinfo.WaitForExit();

        //suppression des 4 derniers characters du json
        using (FileStream file = new FileStream(STREAMING_STATUS_PATH, FileMode.Open, FileAccess.ReadWrite))
        {
            file.Seek(-1, SeekOrigin.End);
            file.SetLength(file.Length - 4);
            file.Close();
        }


        //recuperation nouvelle valeur
        JSON loadedJSON = loadStreamingStatusFile();

        // parsing du json
        ParseStreamingStatus(loadedJSON);
    }


    /// <summary>
    /// Runs speedtest.exe and reads all of its standard output; ReadToEnd returns once the program
    /// closes that stream. Fields are then picked by fixed position: entries 3 to 8 (zero-based)
    /// after splitting on '\n' are taken as server, ISP, latency, download, upload and packet loss.
    /// </summary>
    public Dictionary<string, string> GetInternetSpeedInfo()
    {
        Dictionary<string, string> internetSpeed = null;
        Process p = null;

        try
        {
             p = new Process();
            internetSpeed = new Dictionary<string, string>();

            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            p.StartInfo.FileName = "C:\\OBSCommand\\speedtest.exe";
            p.Start();
            List<string> result = p.StandardOutput.ReadToEnd().Split(new char[] { '\n' }).ToList();
            // Split(':')[1] keeps only the text between the first and second colon, so "  Latency:
            // 12.34 ms" gives "12.34 ms". Output with fewer than nine entries, or a field without
            // a colon, throws; the process is disposed and the exception is rethrown to the
            // caller.
            internetSpeed["server"] = result[3].Split(new[] { ':' })[1].Trim();
            internetSpeed["ISP"] = result[4].Split(new[] { ':' })[1].Trim();
            internetSpeed["Latency"] = result[5].Split(new[] { ':' })[1].Trim();
            // Download and Upload strip the label text instead of splitting on ':', so any colon
            // inside these values is kept.
            internetSpeed["Download"] = result[6].Replace("Download:", "").Trim();
            internetSpeed["Upload"] = result[7].Replace("Upload:", "").Trim();
            internetSpeed["PacketLoss"] = result[8].Split(new[] { ':' })[1].Trim();
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            if (p != null)
            {
                p.Dispose();
            }
        }
        return internetSpeed;
    }

    /// <summary>
    /// Each of the three checks pings a host and colours its label. checkup starts true and any
    /// failed ping sets it false, so the OK panel appears only when all three succeed. The pings
    /// run one after another on the main thread, each able to wait up to Ping.Send's default
    /// timeout.
    /// </summary>
    public void Test_connection()
    {
        Bouton_debug_connection.SetActive(false);
        Loading_connection.SetActive(false);
        connection_result.SetActive(true);

        string mediaserver = "google.fr";
        bool checkup = true;

        if (PingHost("google.fr"))
        {
            Text_result_internet.text = "OK";
            Text_result_internet.color = Color.green;
        }
        else
        {
            Text_result_internet.text = "Not OK";
            checkup = false;
            Text_result_internet.color = Color.red;
        }

        if (PingHost(mediaserver))
        {
            Text_result_media.text = "OK";
            Text_result_media.color = Color.green;
        }
        else
        {
            Text_result_media.text = "Not OK";
            checkup = false;
            Text_result_media.color = Color.red;
        }

        if (PingHost(mediaserver))
        {
            Text_result_ports.text = "OK";
            Text_result_ports.color = Color.green;
        }
        else
        {
            Text_result_ports.text = "Not OK";
            checkup = false;
            Text_result_ports.color = Color.red;
        }

        if (checkup)
        {
            resultat_OK_connection.SetActive(true);
        }
        else
        {
            resultat_NOTOK_connection.SetActive(true);
        }
    }

    /// <summary>
    /// Starts getinfos before launching the speed-test program and returns without waiting for it.
    /// Results reach the UI only through the two text files that getinfos polls, not through this
    /// process. Disposing the Process object releases its handle but does not stop the launched
    /// program.
    /// </summary>
    public void Test_speed()
    {
        //affichage du loading
        Bouton_debug_speed.SetActive(false);
        Loading_speed_connection.SetActive(true);

        //recuperation du fichier
        StartCoroutine("getinfos");


        Process p = null;
        try
        {
            p = new Process();
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            p.StartInfo.FileName = "C:\\OBSCommand\\Renvevik-speedtest\\RenvevikSpeedTest.exe";
            p.Start();
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            if (p != null)
            {
                p.Dispose();
                p.Close();
            }
        }
    }
    /// <summary>
    /// Every 3 seconds, any download-file content other than exactly "0" is treated as a result.
    /// The method shows both values, hides the loading indicator and parses them with invariant
    /// culture, so "25.5" reads as 25.5 under any system locale. The loop never ends by itself;
    /// DesactivationBoutons stops it.
    /// </summary>
    IEnumerator getinfos()
    {
        while (true)
        {
            yield return new WaitForSeconds(3f);

            if (File.ReadAllText(path_download) != "0")
            {
                cadre_speedconnection_download.SetActive(true);
                cadre_speedconnection_dupload.SetActive(true);
                Text_download.gameObject.SetActive(true);
                Text_upload.gameObject.SetActive(true);
                Text_download.text = File.ReadAllText(path_download);
                Text_upload.text = File.ReadAllText(path_upload);
                Loading_speed_connection.SetActive(false);
                float valuedownload = float.Parse(Text_download.text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                float valueupload = float.Parse(Text_upload.text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

                // Both thresholds are strict. Download 30 with upload 40 shows OK, while a
                // download of exactly 25 or an upload of exactly 35 shows NOT OK. Text that is not
                // a plain number makes float.Parse throw, which ends this coroutine.
                if (valuedownload >25 && valueupload >35)
                {
                    resultat_OK_speed_connection.SetActive(true);
                }
                else
                {
                    resultat_NOTOK_speed_connection.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Reopens the page saved under "page". If no page was saved, none of the three branches runs
    /// and nothing changes.
    /// </summary>
    public void Retour_from_debug()
    {
        if (PlayerPrefs.GetString("page") == "1")
        {
            Slide_CB_LIST_1();
        }
        if (PlayerPrefs.GetString("page") == "2")
        {
            Slide_CB_LIST_2();
        }
        if (PlayerPrefs.GetString("page") == "stream")
        {
            Slide_Stream();
        }
    }
    /// <summary>
    /// Returns false on a PingException, a SocketException (a name that can't be resolved) or any
    /// reply other than Success; other exceptions still reach the caller.
    /// </summary>
    public static bool PingHost(string nameOrAddress)
    {
        bool pingable = false;
        Ping pinger = null;
        try
        {
            pinger = new Ping();
            PingReply reply = pinger.Send(nameOrAddress);
            // Only an IPStatus.Success reply counts as reachable; a timeout or any other status
            // leaves pingable false.
            pingable = reply.Status == IPStatus.Success;
        }
        catch (PingException)
        {
            // Discard PingExceptions and return false;
        }
        catch (System.Net.Sockets.SocketException)
        {
            // The name can't be resolved: the host is unreachable.
        }
        finally
        {
            if (pinger != null)
            {
                pinger.Dispose();
            }
        }

        return pingable;
    }
}

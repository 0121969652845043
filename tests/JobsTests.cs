using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MySql.Data.MySqlClient;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job through the scene as the start wires it, in a working folder where stubs/lay.sh laid
/// the Windows programs' stand-ins, against the MariaDB that db/up.sh started.
/// </summary>
public class JobsTests
{
    static JobsTests()
    {
        var root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..");
        var work = Path.Combine(Path.GetTempPath(), "station-tests");
        // WaitForExit makes sure the folder is laid before it becomes the working folder.
        Process.Start("bash", "\"" + root + "/stubs/lay.sh\" \"" + work + "\"").WaitForExit();
        Environment.CurrentDirectory = work;
        Environment.SetEnvironmentVariable("PATH", work + ":" + Environment.GetEnvironmentVariable("PATH"));
        // Read by the stub WebCamTexture.devices: two cameras, one of them the OBS camera.
        Environment.SetEnvironmentVariable("WEBCAM_DEVICES", "OBS-Camera,Desk");
        // These figures come back as "30 Mbps" and "40"; tests that change them set them back.
        Environment.SetEnvironmentVariable("SPEEDTEST_DOWNLOAD", "30");
        Environment.SetEnvironmentVariable("SPEEDTEST_UPLOAD", "40");
        // Leaves no OBS state from an earlier run, so the stream screen starts at OFF.
        File.Delete("obs-state");
        // Station 0 is live and held by studio 1, station 1 is free and not live, and station 2 is
        // live but held by studio 5; Station_list_shows_each_station_from_the_database checks
        // these three cases.
        Sql("DELETE FROM studio; DELETE FROM streaming; INSERT INTO studio (cbid) VALUES (1);"
            + "INSERT INTO streaming (cbid, live, studioid) VALUES (0, 1, 1), (1, 0, 0), (2, 1, 5)");
    }

    /// <summary>
    /// Opens a new connection for each call; ExecuteScalar gives the first column of the first row,
    /// or null when there is none.
    /// </summary>
    private static object Sql(string query)
    {
        using (var connection = new MySqlConnection("SERVER=127.0.0.1; DATABASE=renvevik; UID=streamuser; PASSWORD=<password>"))
        {
            connection.Open();
            return new MySqlCommand(query, connection).ExecuteScalar();
        }
    }

    /// <summary>A scene of three stations, this one station 1, after its first frame.</summary>
    private static Scene Play()
    {
        var scene = new Scene(3, 1);
        // This first frame runs Start on each component just added, which the tests rely on.
        Player.Frame();
        return scene;
    }

    private static void Run(double seconds)
    {
        // Runs a frame every 20 ms for that much wall-clock time, so waits inside coroutines can
        // elapse.
        for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(20)) Player.Frame();
    }

    [Fact]
    public void Heartbeat_marks_the_station_live_and_shows_list_page_1_even_with_the_server_down()
    {
        Sql("UPDATE studio SET live = 0, lastuptime = NULL");
        var scene = Play();
        Assert.Equal("1", Sql("SELECT live FROM studio WHERE cbid = 1").ToString());
        // lastuptime must lie within 10 seconds of now, with 1 second of slack in case the two
        // clocks differ.
        Assert.InRange((DateTime.Now - (DateTime)Sql("SELECT lastuptime FROM studio WHERE cbid = 1")).TotalSeconds, -1, 10);
        Assert.True(scene.expe.Page_CB_1_1.activeSelf);

        scene = new Scene(3, 1);
        // Set between construction and the first frame, so Start already uses an address where no
        // server answers; list page 1 must still be shown.
        scene.expe.server = "127.0.0.2";
        Player.Frame();
        Assert.True(scene.expe.Page_CB_1_1.activeSelf);
        Assert.False(scene.expe.Page_CB_2.activeSelf);
    }

    [Fact]
    public void Next_arrow_goes_from_list_page_1_to_2_and_back()
    {
        var scene = Play();
        scene.expe.change_slide();
        Assert.True(scene.expe.Page_CB_2.activeSelf);
        Assert.False(scene.expe.Page_CB_1_1.activeSelf);
        Assert.Equal("2", PlayerPrefs.GetString("page"));
        scene.expe.change_slide();
        Assert.False(scene.expe.Page_CB_2.activeSelf);
        Assert.True(scene.expe.Page_CB_1_1.activeSelf && scene.expe.Button_next_droite.activeSelf);
        Assert.Equal("1", PlayerPrefs.GetString("page"));
    }

    [Fact]
    public void Debug_screen_goes_back_to_the_stored_page_and_stays_with_none()
    {
        var scene = Play();
        scene.expe.Slide_CB_LIST_2();
        scene.expe.Slide_Debug();
        Assert.True(scene.expe.Page_CB_DEBUG.activeSelf);
        Assert.False(scene.expe.Page_CB_2.activeSelf);
        scene.expe.Retour_from_debug();
        Assert.True(scene.expe.Page_CB_2.activeSelf);
        Assert.False(scene.expe.Page_CB_DEBUG.activeSelf);

        scene.expe.Slide_Stream();
        scene.expe.Slide_Debug();
        scene.expe.Retour_from_debug();
        Assert.True(scene.expe.Page_CB_STREAM.activeSelf);

        // With no stored page, leaving the debug screen has nowhere to go, so the debug screen
        // stays shown.
        PlayerPrefs.SetString("page", "");
        scene.expe.Slide_Debug();
        scene.expe.Retour_from_debug();
        Assert.True(scene.expe.Page_CB_DEBUG.activeSelf);
    }

    [Fact]
    public void Webcam_logs_the_cameras_and_plays_the_OBS_camera_on_its_renderer()
    {
        var log = new StringWriter();
        var console = Console.Out;
        // The stub's Debug.Log writes to Console, so the first frame's log is captured here, and
        // Console is restored before the asserts.
        Console.SetOut(log);
        var scene = Play();
        Console.SetOut(console);
        Assert.Contains("Desk", log.ToString());
        var texture = (WebCamTexture)scene.expe.Webcam.GetComponent<Renderer>().material.mainTexture;
        Assert.Equal("OBS-Camera", texture.name);
        Assert.True(texture.isPlaying);
    }

    [Fact]
    public void Toggle_cools_down_for_3_seconds_once_per_click()
    {
        var toggle = Play().watchdog.Toggle[1].GetComponent<interactable_toggle>();
        // Timeline: interactable goes off at the click and is back on after 3.5 s; after the
        // second click it is still off at 2.7 s and on again by 3.3 s, so each click brings one
        // cooldown of about 3 s.
        toggle.interractable_off();
        Assert.False(toggle.toggle.interactable);
        Run(3.5);
        Assert.True(toggle.toggle.interactable);
        toggle.interractable_off();
        Run(2.7);
        Assert.False(toggle.toggle.interactable);
        Run(0.6);
        Assert.True(toggle.toggle.interactable);
    }

    [Fact]
    public void Labels_show_their_text()
    {
        var scene = Play();
        var changetext = scene.objects.Find(o => o.name == "changetext").GetComponent<changetext>();
        changetext.SetText("hello");
        Assert.Equal("hello", changetext.TextCB.text);
        var threadtest = scene.objects.Find(o => o.name == "threadtest").GetComponent<threadtest>();
        threadtest.mythread1();
        Assert.Equal("YAHHHHHHHHHHHHHHH", threadtest.TextCB.text);
        Run(3);
        Assert.Equal("30 Mbps", threadtest.DownloadSpeed);
    }

    [Fact]
    public void Station_list_shows_each_station_from_the_database()
    {
        var watchdog = Play().watchdog;
        Assert.Equal(watchdog.pastille_verte, watchdog.RawArray[0].texture);
        Assert.Equal(watchdog.pastille_rouge, watchdog.RawArray[1].texture);
        Assert.True(watchdog.Toggle[0].isOn);
        Assert.False(watchdog.Toggle[1].isOn);
        Assert.True(watchdog.ToggleGameobject[1].activeSelf);
        Assert.Equal(Color.red, watchdog.TextCB[2].color);
        Assert.False(watchdog.ToggleGameobject[2].activeSelf);
    }

    [Fact]
    public void Toggle_click_assigns_and_frees_the_station()
    {
        var scene = Play();
        scene.Press("toggle 1");
        // Ticking station 1 assigns it to studio 1, this station's cbid, with a stream link;
        // unticking sets studioid back to 0 with the other link.
        Assert.Equal("1 https://media.example:5443/WebRTCAppEE/play.html?name=STREAM_ID", Sql("SELECT CONCAT(studioid, ' ', link) FROM streaming WHERE cbid = 1"));
        scene.Press("toggle 1");
        Assert.Equal("0 https://www.partner.example/", Sql("SELECT CONCAT(studioid, ' ', link) FROM streaming WHERE cbid = 1"));
    }

    [Fact]
    public void Stream_screen_shows_the_state_that_OBS_reports_and_follows_recording_and_streaming()
    {
        var expe = Play().expe;
        expe.Slide_Stream();
        Assert.True(expe.Webcam.activeSelf && expe.Page_CB_STREAM.activeSelf && expe.Bouton_retour_from_stream.activeSelf);
        Assert.True(expe.Bouton_PLAY.activeSelf && expe.Bouton_StartRecording.activeSelf);
        Assert.Equal("OFF", expe.Text_status.text);

        // Recording and streaming must both run for ON in green; stopping both gives red.
        expe.StartRecording();
        expe.StartStreaming();
        Assert.Equal("ON", expe.Text_status.text);
        Assert.Equal(Color.green, expe.Text_status.color);
        expe.Slide_CB_LIST_1();
        expe.Slide_Stream();
        Assert.True(expe.Bouton_PAUSE.activeSelf && expe.Bouton_StopRecording.activeSelf);
        Assert.False(expe.Bouton_PLAY.activeSelf || expe.Bouton_StartRecording.activeSelf);

        expe.StopRecording();
        expe.StopStreaming();
        expe.Slide_Stream();
        Assert.True(expe.Bouton_PLAY.activeSelf && expe.Bouton_StartRecording.activeSelf);
        Assert.Equal(Color.red, expe.Text_status.color);
    }

    [Fact]
    public void Speed_test_shows_the_figures_and_whether_they_pass()
    {
        var expe = Play().expe;
        expe.Slide_Debug();
        expe.Test_speed();
        Assert.True(expe.Loading_speed_connection.activeSelf);
        // 7.5 s of frames lets the speed test's waits finish before the result is read.
        Run(7.5);
        Assert.False(expe.Loading_speed_connection.activeSelf);
        Assert.Equal("40", expe.Text_upload.text);
        Assert.True(expe.resultat_OK_speed_connection.activeSelf);

        // An upload of 20 must show the Not OK result; the variable is set back to 40 right after
        // the call, so later tests see the usual figures.
        Environment.SetEnvironmentVariable("SPEEDTEST_UPLOAD", "20");
        expe.Slide_Debug();
        expe.Test_speed();
        Environment.SetEnvironmentVariable("SPEEDTEST_UPLOAD", "40");
        Run(7.5);
        Assert.True(expe.resultat_NOTOK_speed_connection.activeSelf);
        Assert.False(expe.resultat_OK_speed_connection.activeSelf);
    }

    [Fact]
    public void Speed_report_is_read_by_the_info_and_by_the_background_download()
    {
        var scene = Play();
        var info = scene.expe.GetInternetSpeedInfo();
        Assert.Equal(new[] { "loopback", "0.00 ms", "30 Mbps", "40 Mbps", "0.0%" }, new[] { info["ISP"], info["Latency"], info["Download"], info["Upload"], info["PacketLoss"] });
        Assert.NotEmpty(info["server"]);

        var speed = scene.objects.Find(o => o.name == "SpeedTestClass").GetComponent<SpeedTestClass>();
        // Nothing drives frames here, only a 1 s sleep, so the download figure is filled in
        // outside the frame loop; without SPEEDTEST_DOWNLOAD, DownloadSpeed stays null.
        speed.StartDownloadSpeed();
        Thread.Sleep(1000);
        Assert.Equal("30 Mbps", speed.DownloadSpeed);
        speed.DownloadSpeed = null;
        Environment.SetEnvironmentVariable("SPEEDTEST_DOWNLOAD", null);
        speed.StartDownloadSpeed();
        Thread.Sleep(1000);
        // Restored before the assert, so a failure does not leave the variable unset for later
        // tests.
        Environment.SetEnvironmentVariable("SPEEDTEST_DOWNLOAD", "30");
        Assert.Null(speed.DownloadSpeed);
    }

    [Fact]
    public void Connection_test_shows_each_row_and_the_overall_result()
    {
        var expe = Play().expe;
        // In this setting the internet row reads Not OK and the ports row is red, and the overall
        // Not OK marker is shown.
        expe.Test_connection();
        Assert.Equal("Not OK", expe.Text_result_internet.text);
        Assert.Equal(Color.red, expe.Text_result_ports.color);
        Assert.True(expe.resultat_NOTOK_connection.activeSelf);
        Assert.False(expe.resultat_OK_connection.activeSelf);
        Assert.True(script_expe.PingHost("127.0.0.1"));
    }
}

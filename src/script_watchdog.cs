/*
 * Keeps a panel of indicators in step with the streaming table. Start reads the table once, then
 * the updatecb coroutine rereads it every 10 seconds, passing each row's live, cbid and studioid
 * to changestat. Each cbid is used directly as an index into RawArray, TextCB, Toggle and
 * ToggleGameobject, so every cbid in the table must be a valid index in all four arrays.
 * Ontogglechecked writes the operator's choice back as studioid 1 or 0 with a matching link, and
 * the next poll then redraws from it. Every database call opens its own connection and logs a
 * MySqlException instead of throwing.
 */
using System;
using System.Collections;
using System.IO;
using MySql.Data.MySqlClient;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class script_watchdog : MonoBehaviour
{
    //id de la cb
    public int cbid;
    //adresse du serveur de la bdd
    public string server = "172.16.69.99";
    private string lastuptime;

    /// <summary>
    /// Text colour used for rows whose studioid is 0 or 1.
    /// </summary>
    private Color normalText = new Color(0.6392157f, 0.54509807f, 0.37254903f);
    public Texture pastille_verte, pastille_rouge;
    public RawImage[] RawArray;
    public TMP_Text[] TextCB;
    public UnityEngine.UI.Toggle[] Toggle;
    public GameObject[] ToggleGameobject;
    

    private void Start()
    {

        check_cb();
        StartCoroutine("updatecb");
    }
    /// <summary>
    /// Heartbeat loop calling updatetime every 20 seconds; Start in this class launches only
    /// updatecb.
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
    /// Runs every 10 seconds after Start's first check_cb, so a change in the table appears within
    /// about 10 seconds plus the query time.
    /// </summary>
    private IEnumerator updatecb()
    {
        while (true)
        {
            yield return new WaitForSeconds(10f);
            check_cb();
        }
    }
    /// <summary>
    /// Stamps this cbid's studio row with the current time and live = 1. A failure is logged and
    /// leaves the row as it was.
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
        catch (MySqlException exception)
        {
            Debug.Log(exception.ToString());
        }

        BDD.Close();
    }

    //statu des CB sur le site
    public void check_cb()
    {
        // Reads every row of streaming in one query and applies the rows in the order returned, so
        // a cbid listed twice ends with the values of its last row.
        MySqlConnection BDD = new MySqlConnection("SERVER=" + server + "; DATABASE=renvevik; UID=streamuser; PASSWORD=<password>");
        try
        {
            BDD.Open();
            string query = "SELECT live, cbid, studioid FROM streaming";
            MySqlCommand myCommand = new MySqlCommand(query, BDD);
            MySqlDataReader myReader = myCommand.ExecuteReader();

            while (myReader.Read())
            {
                // Convert.ToInt32 accepts any numeric column type. A NULL column makes it throw
                // InvalidCastException, which the MySqlException handler below does not catch.
                var status = System.Convert.ToInt32(myReader["live"]);
                var cbidstreaming = System.Convert.ToInt32(myReader["cbid"]);
                var studioidstreaming = System.Convert.ToInt32(myReader["studioid"]);
                changestat(status, cbidstreaming, studioidstreaming);
                Debug.Log("le studioid associé est la : " + studioidstreaming);


            }
        }
        catch (MySqlException exception)
        {
            Debug.Log(exception.ToString());
        }
        BDD.Close();
    }
    /// <summary>
    /// live 0 shows the red dot and live 1 the green one; any other value leaves the dot unchanged.
    /// </summary>
    public void changestat(int state, int cbid, int studioid)
    {
        if (state == 0)
        {
            RawArray[cbid].texture = pastille_rouge;
            
        }
        else if (state == 1)
        {
            RawArray[cbid].texture = pastille_verte;
        }

        // studioid 1 gives normal text and turns the toggle on. studioid 0 gives normal text, and
        // the block below turns the toggle off and shows it. Any other value, for example 2, gives
        // red text and turns the toggle off and hides it. Case 1 does not reactivate
        // ToggleGameobject, so a hidden toggle reappears only after a 0. SetIsOnWithoutNotify
        // keeps these updates from firing the toggle's onValueChanged listeners.
        switch (studioid)
        {
            case 1:
                TextCB[cbid].color = normalText;
                Toggle[cbid].SetIsOnWithoutNotify(true);
                break;
            case 0:
                TextCB[cbid].color = normalText;
                break;
            default:
                TextCB[cbid].color = Color.red;
                Toggle[cbid].SetIsOnWithoutNotify(false);
                ToggleGameobject[cbid].SetActive(false);
                break;
        }

        if (studioid == 0)
        {
            Toggle[cbid].SetIsOnWithoutNotify(false);
            ToggleGameobject[cbid].SetActive(true);
        }
    }
    /// <summary>
    /// Writes the toggle's current state to the streaming row for cbid: on stores studioid 1 with
    /// the first link, and off stores studioid 0 with the second. The next check_cb poll then
    /// redraws that row from these values.
    /// </summary>
    public void Ontogglechecked(int cbid)
    {
        string LinkSWTMP = "https://media.example:5443/WebRTCAppEE/play.html?name=STREAM_ID";
        string LinkMERIT = "https://www.partner.example/";

        if (Toggle[cbid].isOn)
        {
            MySqlConnection BDD = new MySqlConnection("SERVER=" + server + "; DATABASE=renvevik; UID=streamuser; PASSWORD=<password>");
            try
            {
                BDD.Open();
                string query = "UPDATE streaming SET studioid = 1, link = @link WHERE cbid = @cbid";
                MySqlCommand myCommand = new MySqlCommand(query, BDD);
                myCommand.Parameters.AddWithValue("@link", LinkSWTMP);
                myCommand.Parameters.AddWithValue("@cbid", cbid.ToString());
                myCommand.ExecuteNonQuery();
                //change la valeur en bdd pour dire que cb est ok

            }
            catch (MySqlException exception)
            {
                Debug.Log(exception.ToString());
            }
            BDD.Close();
        }
        else if (!Toggle[cbid].isOn)
        {
            MySqlConnection BDD = new MySqlConnection("SERVER=" + server + "; DATABASE=renvevik; UID=streamuser; PASSWORD=<password>");
            try
            {
                BDD.Open();
                string query = "UPDATE streaming SET studioid = 0, link = @link WHERE cbid = @cbid";
                MySqlCommand myCommand = new MySqlCommand(query, BDD);
                myCommand.Parameters.AddWithValue("@link", LinkMERIT);
                myCommand.Parameters.AddWithValue("@cbid", cbid.ToString());
                myCommand.ExecuteNonQuery();

            }
            catch (MySqlException exception)
            {
                Debug.Log(exception.ToString());
            }
            BDD.Close();
        }
    }
}

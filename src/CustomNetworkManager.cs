/*
 * Lets players find or host an online race of up to six players. It starts as a local host when it
 * wakes. StartRace stops that host, shows the loading screen and asks the matchmaker for
 * "RaceMatch" games. The list callback joins the first game that has players and free room;
 * otherwise it creates a new game. A failed join or create lists games again. Once in a game,
 * Update counts the server's connections to run a countdown that decides when the race is ready,
 * using the shared WaitingPlayers, Timer and flag fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CustomNetworkManager : NetworkManager
{
    /// <summary>
    /// Found by name in Awake and hidden there; shown while searching and hidden again when the
    /// server is ready.
    /// </summary>
    GameObject LoadingScreen;
    bool WaitingPlayers;
    public Text WaitingText;
    /// <summary>
    /// Countdown in seconds; set to Infinity after joining or creating so the timeout check cannot
    /// fire before a finite value is set.
    /// </summary>
    float Timer;
    /// <summary>
    /// Latch so the 60 second countdown is set only the first time two connections are seen; after
    /// that Update lowers Timer every frame.
    /// </summary>
    bool TwoOnServer;
    /// <summary>
    /// Latch so the 30 second cap is applied only once, at four connections.
    /// </summary>
    bool FourOnServer;
    bool FoundedMatch;

    private void Awake()
    {
        // GameObject.Find only returns active objects, so the loading screen must start active in
        // the scene.
        LoadingScreen = GameObject.Find("LoadingScreen");
        LoadingScreen.SetActive(false);

        StartLocalHost();
    }

    public void StartLocalHost()
    {
        StartHost();
        print("Starting localhost");
    }

    public void StartRace()
    {
        // Stops the local host from Awake before matchmaking starts.
        StopHost(); //Stopping host if current opened

        LoadingScreen.SetActive(true);
        
        //Searching match
        StartMatchMaker();
        // Asks for page 0, up to 10 results named "RaceMatch", with private matches filtered out.
        matchMaker.ListMatches(0, 10, "RaceMatch", true, 0, 0, HandleListMatchesComplete);
    }

    private void Update ()
    {
        if (WaitingPlayers)
        {
            // Only the side running the server counts connections; a joined client skips this
            // whole block.
            if (NetworkServer.active)
            {
                if (TwoOnServer)
                {
                    Timer -= Time.deltaTime;
                }

                WaitingText.text = string.Format("Waiting for players({0}/6)...\n{1}sec", NetworkServer.connections.Count, Mathf.RoundToInt(Timer));

                // Example: at 2 connections Timer becomes 60 and then drops each frame; if 45
                // seconds remain when a fourth player connects, it is cut to 30, but if 20 remain
                // it stays at 20.
                if (NetworkServer.connections.Count == 2 && !TwoOnServer)
                {
                    TwoOnServer = true;
                    Timer = 60;
                }
                else if (NetworkServer.connections.Count == 4 && !FourOnServer)
                {
                    FourOnServer = true;
                    if (Timer > 30)
                    {
                        Timer = 30;
                    }
                }
                else if (NetworkServer.connections.Count == 6 || Timer <= 0)
                {
                    print("Server Ready");

                    LoadingScreen.SetActive(false);

                    matchName = "RaceStarted";

                    Timer = 60; //Setting default timer
                }
            }
        }
    }

    private void HandleListMatchesComplete(bool success, string extendedInfo, List<MatchInfoSnapshot> responseData)
    {
        if (!success) //Fail to find any matches
        {
            print("Cant found matches");
        }
        else if (responseData.Count == 0)
        {
            print("No matches");
            // Creates a public 6-player match named "RaceMatch" with no password; OnMatchCreated
            // then hosts it.
            matchMaker.CreateMatch("RaceMatch", 6, true, string.Empty, string.Empty, string.Empty, 0, 0, OnMatchCreated);
        }
        else
        {
            FoundedMatch = false;

            foreach (MatchInfoSnapshot info in responseData)
            {
                // Joins the first match that has players and room.
                if (info.currentSize < info.maxSize && info.currentSize > 0)
                {
                    matchMaker.JoinMatch(info.networkId, string.Empty, string.Empty, string.Empty, 0, 0, OnJoinMatch);
                    FoundedMatch = true;
                    break;
                }
            }

            if (!FoundedMatch)
            {
                //No any servers which are free, creating new
                matchMaker.CreateMatch("RaceMatch", 6, true, string.Empty, string.Empty, string.Empty, 0, 0, OnMatchCreated);
            }
        }
    }

    private void OnJoinMatch(bool success, string extendedInfo, MatchInfo responseData)
    {
        if (success)
        {
            print("Joined to server");

            StartClient(responseData);

            WaitingPlayers = true;
            // Infinity keeps the timeout branch in Update from firing until two connections set a
            // real countdown.
            Timer = Mathf.Infinity;
        }
        else
        {
            print("Fail with reason: " + extendedInfo);
            // Retries by listing matches again, which may join another game or create one.
            matchMaker.ListMatches(0, 10, "RaceMatch", true, 0, 0, HandleListMatchesComplete);
        }
    }

    private void OnMatchCreated(bool success, string extendedInfo, MatchInfo responseData)
    {
        if (success)
        {
            print("Created server");

            // Hosting makes this side the server, so the countdown in Update runs here.
            StartHost(responseData);

            WaitingPlayers = true;
            Timer = Mathf.Infinity;
        }
        else
        {
            print("Fail with reason: " + extendedInfo);
            matchMaker.ListMatches(0, 10, "RaceMatch", true, 0, 0, HandleListMatchesComplete);
        }
    }
}

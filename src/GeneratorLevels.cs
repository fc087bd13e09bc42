/*
 * Runs the falling-level loop: it signs in to Google Play Games, finds the local player, and
 * spawns pooled wall pairs with a gap, one level lower per GenerateLevel call. Level sets wall
 * depth, gap width, camera target and score. StopGame saves the best score and reports the run,
 * and RestartGame clears pooled objects and returns the player to the top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;


public class GeneratorLevels : MonoBehaviour
{
    public float CamSpeed = 1f;
    public float LevelHeight = 10f;
    public SecureInt Level;
    public GameObject Cam;
    public GameObject GGMenu;
    public Animator MenuAnimator;
    private PlayerController Player;
    public Text ScoreNowText;
    public Button LBButton;
    public GameObject Trigger;
    private GameObject PrevTrigger;
    [HideInInspector]
    public Material WallSkin;
    private bool CanAuth = false;

    private Vector3 TargetPos;
    private Text BestText;
    private Text ScoreText;
    private Animator GGAnimator;
    private const string LeaderBoardId = "LEADERBOARD_ID";
    private PoolSpawner PS;
    public static GeneratorLevels Instance;

    private void Awake() 
    {
        Instance = this;
    }

    private IEnumerator Start()
    {
        LBButton.interactable = false;
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            if(success)
            {
                LBButton.interactable = true;
                Debug.Log("Connected to Google services");
            }
            else
            {
                Debug.Log("Cant connect to Google services");
                LBButton.interactable = false;
            }
        });
        
        ScoreNowText.gameObject.SetActive(false);
        GGAnimator = GGMenu.GetComponent<Animator>();
        // Relies on child order under GGMenu: the first Text found is the score label and the
        // second is the best label.
        BestText = GGMenu.GetComponentsInChildren<Text>()[1];
        ScoreText = GGMenu.GetComponentsInChildren<Text>()[0];
        MenuAnimator.SetBool("IsPlaying", false);
        PS = PoolSpawner.Instance;
        // Level starts at 2, so score displays subtract 2 from it.
        Level = new SecureInt(2);
        // Polls once per frame until one of the objects tagged Player reports isLocalPlayer.
        while(Player == null)
        {
            GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
            foreach(GameObject a in players)
            {
                print("Player founded");
                if(a.GetComponent<PlayerController>().isLocalPlayer)
                    Player = a.GetComponent<PlayerController>();
            }
            yield return null;
        }
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
            StartGame();
        // CamSpeed is the Lerp factor itself, and Lerp clamps it to 1, so values of 1 or more snap
        // the camera to TargetPos while smaller values ease toward it.
        Cam.transform.position = Vector3.Lerp(Cam.transform.position, TargetPos, CamSpeed);
    }

    public void StartGame()
    {
        // Space or Play may come before the local networked player has been found.
        if(Player == null)
            return;
        print("Starting game");
        ScoreNowText.gameObject.SetActive(true);
        Player.StartGame();
        MenuAnimator.SetBool("IsPlaying", true);
        Level = new SecureInt(2);
        // The two calls build the first two levels at once, leaving Level at 4 and the score text
        // at 2; each further call adds one level.
        GenerateLevel();
        GenerateLevel();
    }

    public void StopGame()
    {
        ScoreNowText.gameObject.SetActive(false);
        GGAnimator.SetBool("IsPlaying", false);
        // With no stored key the current result becomes the best.
        if(!PlayerPrefs.HasKey("BestScore"))
            PlayerPrefs.SetInt("BestScore", Level.GetValue()-2);
        // Keeps the larger of the stored best and this run's score, which is Level minus 2.
        if(PlayerPrefs.GetInt("BestScore") < Level.GetValue()-2)
            PlayerPrefs.SetInt("BestScore", Level.GetValue()-2);
        // Every run's score is reported, not only new bests.
        Social.ReportScore(Level.GetValue()-2, LeaderBoardId,(bool success) =>
        {
            if(success)
                Debug.Log("Added new record");
            else
                Debug.Log("Cant add new record");
        });
        BestText.text = LangManager.NowLang.Best + PlayerPrefs.GetInt("BestScore");
        ScoreText.text = LangManager.NowLang.Score + (Level.GetValue()-2);
    }
    
    public void RestartGame()
    {
        MenuAnimator.SetBool("IsPlaying", false);
        GGAnimator.SetBool("IsPlaying", true);
        Level += new SecureInt(2);
        TargetPos = new Vector3(0, 0, 0);
        PS.DeleteAllObjects();
        Player.transform.rotation = Quaternion.identity;
        // Moves the player inside this one call, stepping 1% of the remaining distance on each
        // pass until it is within 0.01 of (0, -3, 0).
        while(Vector3.Distance(Player.transform.position, new Vector3(0,-3,0)) > 0.01f)
            Player.transform.position = Vector3.Lerp(Player.transform.position, new Vector3(0,-3,0), 0.01f);
    }

    public void GenerateLevel()
    {
        Debug.Log("Generating new level");
        // The gap narrows as levels rise: at Level 30 the upper bound is 4 - 2 = 2, and from Level
        // 45 on integer division gives 4 - 3 = 1, below 1.5, where the clamp stops it, so the
        // width becomes 1.5 exactly.
        float LevelWidth = UnityEngine.Random.Range(1.5f, Mathf.Clamp(4 - (Level.GetValue()/15), 1.5f, 7f));
        // This is the gap's left edge, and its right edge Dist + LevelWidth stays at or below 4;
        // with LevelWidth 2, for example, Dist falls between -3 and 2.
        float Dist = UnityEngine.Random.Range(-3f, 4 - LevelWidth);

        // Walls sit at y = -Level * LevelHeight, so with the default height of 10, Level 2 builds
        // at -20 and its trigger at -20.5.
        GameObject Wall = PS.SpawnFromPool("Wall", new Vector3(-5, -Level.GetValue() * LevelHeight, 0), Quaternion.identity);
        Wall.GetComponentInChildren<MeshRenderer>().material = WallSkin;
        // The two wall scales plus LevelWidth always total 10; for example, Dist 1 and width 2
        // give 6 + 2 + 2.
        Wall.transform.localScale = new Vector3(Dist+5,1,1);
        GameObject Trig = PS.SpawnFromPool("Trigger", new Vector3(Dist, -Level.GetValue() * LevelHeight - 0.5f, 0), Quaternion.identity);
        Trig.transform.localScale = new Vector3(LevelWidth, 0.5f, 1);
        // On the first level both references take the new trigger. After that, Trigger takes the
        // previous level's trigger, so after StartGame it holds Level 2's trigger while Level 3 is
        // already built.
        if(Level.GetValue() != 2)
        {
            Trigger = PrevTrigger;
            PrevTrigger = Trig;
        }
        else
        {
            PrevTrigger = Trig;
            Trigger = PrevTrigger;
        }
        GameObject Wall1 = PS.SpawnFromPool("Wall", new Vector3(Dist+LevelWidth, -Level.GetValue() * LevelHeight, 0), Quaternion.identity);
        Wall1.GetComponentInChildren<MeshRenderer>().material = WallSkin;
        Wall1.transform.localScale = new Vector3(5-(Dist + LevelWidth),1,1);
        // Aims the camera one level above the new walls: at Level 2 with height 10 it moves to y =
        // -10.
        TargetPos = new Vector3(0,(-Level.GetValue()+1) * LevelHeight,0);
        Level += new SecureInt(1);
        GetComponent<AudioSource>().Play();
        // NowLang stays null until LangManager finishes its first load.
        if(LangManager.NowLang != null)
            ScoreNowText.text = LangManager.NowLang.Score + (Level.GetValue()-2);
    }

    public void OpenLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void GetAchivment(string AchivID)
    {
        Social.ReportProgress(AchivID, 100, (bool success) =>
        {
            if(success)
                print("Opened achivment with id: " + AchivID);
            else
                print("Cant open achivment with id: " + AchivID);
        });
    }

    public void GooglePlayConnect()
    {
        // Works as a toggle: it signs out when signed in, and otherwise repeats the sign-in from
        // Start.
        if(Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.SignOut();
            LBButton.interactable = false;
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if(success)
                {
                    Debug.Log("Connected to Google services");
                    LBButton.interactable = true;
                }
                else
                {
                    Debug.Log("Cant connect to Google services");
                    LBButton.interactable = false;
                }
            });
        }
    }
}

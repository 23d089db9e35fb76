/*
 * Drives a three-lane clan battle screen whose state comes from server callbacks and whose actions
 * go out as requests through AdPlaceholder. Most callbacks re-run their work on the main thread
 * through ThreadControl.QueueOnMainThread. While a request is pending, LockScene is switched on,
 * and the handler for the reply switches it off again. ShowLoriaSeq sets up the match: side, camp
 * id, scores and timers. ShowStage then feeds PlayStage one 12-slot snapshot of hero names per
 * lane, and PlayStage compares it with the previous snapshot to animate deaths, gate exits, spawns
 * and moves. The last region builds a chat panel, replays MessageLogs into it by tab and forwards
 * sent and received lines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using App;

/// <summary>
/// Keeps a single live instance in a static field and acts as the chat panel's message listener
/// through MessageMainInterface.
/// </summary>
public class WarClanScreen : MonoBehaviour, MessageMainInterface
{ private static WarClanScreen instance;
    /// <summary>
    /// Static, so the chosen side survives scene loads. ShowChoiceLane treats CHOICE_LIENMINH as
    /// one side and anything else as the other.
    /// </summary>
    static int modechoice = CHOICE_LIENMINH;
    /// <summary>
    /// Side codes sent with DoChoiceVipChoice; ShowEnd also compares the winning side against the
    /// stored one.
    /// </summary>
    const int CHOICE_LIENMINH = 1;
    const int CHOICE_ACTHAN = 2;
     
    public tk2dSpriteAnimator attPrefab, defPrefab;
    /// <summary>
    /// Live attacker sprites keyed by hero name; a name that is already a key here or in listDef
    /// gets moved, not created again.
    /// </summary>
    public Dictionary<string, tk2dSpriteAnimator> listAtt;
    public Dictionary<string, tk2dSpriteAnimator> listDef;
    public static WarClanScreen Instance
    {
        get { return instance; }
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the old instance's OnDestroy runs after
    /// instance already points here and leaves it alone.
    /// </summary>
    void Awake()
    {
        if (instance != null)
            Destroy(instance.gameObject);
        instance = this;
    }
    /// <summary>
    /// The -1 and 12 defaults match the "no front" values that PlayStage tests before it plays a
    /// clash.
    /// </summary>
    public int attPosition1 = -1;
    public int defPosition1 = 12;
    /// <summary>
    /// Lane 0 snapshot of the last 12 slot names; oldAllPositions2 and oldAllPositions3 hold lanes
    /// 1 and 2.
    /// </summary>
    string[] oldAllPositions;
    public int attPosition2 = -1;
    public int defPosition2 = 12;

    public int attPosition3 = -1;
    public int defPosition3 = 12;
    string[] oldAllPositions2;
    string[] oldAllPositions3;
    public tk2dSpriteAnimator[] spawnATT;
    public tk2dSpriteAnimator[] spawnDEF;
    public tk2dTextMesh scoreATT, scoreDEF;
    public tk2dTextMesh logWar;
    /// <summary>
    /// Rolling battle log; ShowMultiKill and ShowSlain trim it to the three newest lines.
    /// </summary>
    public List<string> listLogs;
    public tk2dTextMesh killedLabel;
    /// <summary>
    /// Accumulates kill counts from ShowLoriaSeq and ShowChoiceLoria, plus one per kill credited to
    /// the local hero in PlayStage.
    /// </summary>
    int totalKilled = 0;
    public GameObject popupChoice;
    public tk2dTextMesh chienBaoLabel;
    /// <summary>
    /// 1 means the screen was entered from PvpScreen and 2 from WorldScreen; Back uses it to pick
    /// the scene to return to and then resets it to 0.
    /// </summary>
    public static int type = 0;
    /// <summary>
    /// Last sequence value from ShowLoriaSeq: values of 0 or less skip the setup, 2 also shows the
    /// lane buttons, and ShowPopupCoVu picks its popup from it.
    /// </summary>
    int saved = -1;
    public GameObject thongBaoLoria;
    public tk2dSpriteAnimator fightAnimation;
    public tk2dSprite background;
    public GameObject nameTeam1, nameTeam2;
    public GameObject covuEffect;
    public tk2dTextMesh timeLabel1, timeLabel2;
    public tk2dTextMesh labelTeam1, labelTeam2;
    /// <summary>
    /// Set by ShowLoriaSeq; ShowChoiceLoria only reopens the choice popup when it is 1.
    /// </summary>
    int showPopup;
    int time1;
    int time2;
    /// <summary>
    /// Static camp id; ShowStage, ShowStartLane and CheckAFK ignore any callback that carries a
    /// different id.
    /// </summary>
    public static int camID;
    int maxTeam1;
    int maxTeam2;
    public tk2dTextMesh startShowOject;
    /// <summary>
    /// Seconds left before the lane buttons come back; Countdown lowers it once a second.
    /// </summary>
    int laneTime;
    /// <summary>
    /// Top, middle and bottom lane buttons, indexed 0 to 2; their x position shows the chosen side.
    /// </summary>
    public GameObject[] listButtonLanes;
    public tk2dTextMesh timeLanes;
    public GameObject popupCovu;
    public tk2dTextMesh covu;
    public GameObject listRank;
    public tk2dTextMesh listName, listLevel, listChienCong;
    public GameObject endGroup;
    public tk2dSprite endSprite;
    public tk2dTextMesh endLabel, endInfoLabel;
    public tk2dTextMesh expLoriaLabel, congHienLoriaLabel, silverLoriaLabel;
    InfoMainTextChat infoMainTextChat;
    /// <summary>
    /// Picks the layout and request mode from the previous scene and creates empty lane snapshots,
    /// so the first PlayStage sees every slot as new.
    /// </summary>
    void Start()
    {
         
        SoundManager.Instance.FreeWarSound();
        // iTween RotateBy counts in full turns, so -1 spins the effect one turn clockwise every
        // 0.6 s for as long as it exists.
        iTween.RotateBy(covuEffect, iTween.Hash("z", -1, "time", 0.6f, "easeType", "linear", "loopType", "loop"));
        // The world layout keeps type 2, so a reload from another scene (the deck, a replay) still
        // asks in the world mode and Back returns to WorldScreen.
        if (LockScene.lastScreen.Equals("WorldScreen") || type == 2)
        {
            background.SetSprite("PLAY AREA 2");
            background.transform.localPosition = new Vector3(0, 24f, 900);
            nameTeam1.SetActive(false);
            nameTeam2.SetActive(false);
            type = 2;
        }

        // Makes each lane button bob 5 units up and down.
        foreach (GameObject lane in listButtonLanes)
        {
            iTween.MoveBy(lane, iTween.Hash("y", 5f, "time", 0.15f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutQuint));

        }

        // Twelve empty slots per lane; PlayStage reads oldA[j] for every j, so these arrays must
        // exist before the first snapshot arrives.
        oldAllPositions = new string[12] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};

        oldAllPositions2 = new string[12] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};

        oldAllPositions3 = new string[12] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
        listAtt = new Dictionary<string, tk2dSpriteAnimator>();
        listDef = new Dictionary<string, tk2dSpriteAnimator>();
        // Input stays locked until a reply handler such as ShowLoriaSeq or ShowChoiceLane turns
        // the lock off.
        LockScene.Instance.gameObject.SetActive(true);

        // From PvpScreen the request carries camp 0; from WorldScreen, or on a reload with a
        // non-zero type, it carries the stored camID; with type 0 nothing is requested.
        if (LockScene.lastScreen.Equals("PvpScreen"))
        {
            type = 1;
            AdPlaceholder.GetVuotAiInfo(type,0);

        }
        else if (LockScene.lastScreen.Equals("WorldScreen"))
        {
            type = 2;
            AdPlaceholder.GetVuotAiInfo(type, camID);

        }
        else
            if (type != 0)
            {
                AdPlaceholder.GetVuotAiInfo(type, camID);
            }

        // Shown when the Loria timer is still running; CloseThongBaoLoria hides it again.
        if (EnergyCount.Instance.timeLoria > 0)
        {
            thongBaoLoria.SetActive(true);

        }
    }
    void CloseThongBaoLoria()
    {
        thongBaoLoria.SetActive(false);
    }
    /// <summary>
    /// Gives all three lane sprites the same alpha, built on the first sprite's colour, so they
    /// fade together; it does nothing while any of them is hidden.
    /// </summary>
    void TweenedSomeValue(float val)
    {

        if (listButtonLanes[0].activeSelf && listButtonLanes[1].activeSelf && listButtonLanes[2].activeSelf)
        {
            Color color = listButtonLanes[0].GetComponentInChildren<tk2dSprite>().color;
            color.a = val;

            listButtonLanes[0].GetComponentInChildren<tk2dSprite>().color = color;
            listButtonLanes[1].GetComponentInChildren<tk2dSprite>().color = color;
            listButtonLanes[2].GetComponentInChildren<tk2dSprite>().color = color;
        }


    }
    // Update is called once per frame
    void Update()
    {

    }
    #region ShowLoria.
    /// <summary>
    /// Applies a match state snapshot; everything except releasing the lock is skipped when _seq is
    /// 0 or less.
    /// </summary>
    public void ShowLoriaSeq(int _seq, int _camID, int _showPopup, int _killed, int _choiceSize, int _scoreTeam1, int _scoreTeam2, int _time1, int _time2, int team1Co, int team2Co, int _maxTeam1, int _maxTeam2)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            // Stored before the check so that ShowPopupCoVu later sees whether a match is running.
            saved = _seq;
            if (saved > 0)
            {
                showPopup = _showPopup;
                time1 = _time1;
                time2 = _time2;
                camID = _camID;
                maxTeam1 = _maxTeam1;
                maxTeam2 = _maxTeam2;
                modechoice = _choiceSize;
                covu.gameObject.SetActive(true);
                // A score of 0 or less shows the bare label; for example a score of 3 reads
                // "label[3]".
                if (_scoreTeam1 > 0)
                    scoreATT.text = LanguageManager.GetText("WarClanScreenLabel2") + "[" + _scoreTeam1 + "]";
                else
                    scoreATT.text = LanguageManager.GetText("WarClanScreenLabel2");

                if (_scoreTeam2 > 0)
                    scoreDEF.text = LanguageManager.GetText("WarClanScreenLabel2") + "[" + _scoreTeam2 + "]";
                else
                    scoreDEF.text = LanguageManager.GetText("WarClanScreenLabel2");
                // With showPopup 1 the side popup shows "joined/max" per team, for example "4/10";
                // with 0 the popup closes.
                if (showPopup == 1)
                {
                    popupChoice.gameObject.SetActive(true);
                    labelTeam1.text = team1Co + "/" + this.maxTeam1;

                    labelTeam2.text = team2Co + "/" + this.maxTeam2;


                    // Sequence 2 skips the encourage counter, shows the lane buttons and adds the
                    // reported kills to the running total.
                    if (saved == 2)
                    {
                        covu.gameObject.SetActive(false);
                        ShowChoiceLane();
                        totalKilled += _killed;
                        killedLabel.text = totalKilled + string.Empty;
                    }
                }
                else if (showPopup == 0)
                {
                    popupChoice.gameObject.SetActive(false);
                    if (saved == 2)
                    {
                        covu.gameObject.SetActive(false);
                        ShowChoiceLane();
                        totalKilled += _killed;
                        killedLabel.text = totalKilled + string.Empty;
                    }
                }
                if (time1 > 0)
                    timeLabel1.text = GlobalState.MyFormatTime(time1, false);
                else
                    timeLabel1.text = string.Empty;
                // Stopping any earlier repeat first keeps a second snapshot from making the timer
                // tick twice a second; with a delay of 0 the first tick comes at once, so 60 shows
                // as 59 straight away.
                CancelInvoke("CountDownTime1");
                InvokeRepeating("CountDownTime1", 0, 1);

                if (time2 > 0)
                    timeLabel2.text = LanguageManager.GetText("WarClanScreenLabel31") + GlobalState.MyFormatTime(time2, false);
                else
                    timeLabel2.text = string.Empty;
                CancelInvoke("CountDownTime2");
                InvokeRepeating("CountDownTime2", 0, 1);

            }
            // Runs even when _seq is 0 or less, so the lock raised in Start is always released.
            LockScene.Instance.gameObject.SetActive(false);
        });


    }
    /// <summary>
    /// At zero it clears the label, hides the encourage counter and stops itself; negative starting
    /// values hit the same branch on the first tick.
    /// </summary>
    public void CountDownTime1()
    {
        time1--;
        if (time1 <= 0)
        {
            time1 = 0;
            timeLabel1.text = string.Empty;
            covu.gameObject.SetActive(false);
            CancelInvoke("CountDownTime1");
        }
        else
        {
            timeLabel1.text = GlobalState.MyFormatTime(time1, false);
        }
    }
    /// <summary>
    /// Same countdown as CountDownTime1 for time2, with a text prefix and without touching the
    /// encourage counter.
    /// </summary>
    public void CountDownTime2()
    {
        time2--;
        if (time2 <= 0)
        {
            time2 = 0;
            timeLabel2.text = string.Empty;
            CancelInvoke("CountDownTime2");
        }
        else
        {
            timeLabel2.text = LanguageManager.GetText("WarClanScreenLabel31") + GlobalState.MyFormatTime(time2, false);
        }

    }
    /// <summary>
    /// Reply to a side choice: choice 0 only reopens the popup and adds kills if the last
    /// ShowLoriaSeq set showPopup to 1; choice 1 closes it.
    /// </summary>
    public void ShowChoiceLoria(int choice, int team1Co, int team2Co, int _killed)
    {
        ThreadControl.QueueOnMainThread(() =>
        {

            if (choice == 0)
            {

                // Uses the team maximums stored by ShowLoriaSeq, so this must come after at least
                // one sequence update.
                if (showPopup == 1)
                {
                    popupChoice.gameObject.SetActive(true);
                    labelTeam1.text = team1Co + "/" + maxTeam1;
                    labelTeam2.text = team2Co + "/" + maxTeam2;
                    totalKilled += _killed;
                    killedLabel.text = totalKilled + string.Empty;
                }

            }
            else if (choice == 1)
            {
                popupChoice.gameObject.SetActive(false);
                // Here the labels end in "/" with no maximum after it.
                labelTeam1.text = team1Co + "/";
                labelTeam2.text = team2Co + "/";
                totalKilled += _killed;
                killedLabel.text = totalKilled + string.Empty;

            }
            LockScene.Instance.gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// Moves the lane buttons to the right edge (x 586) to match ShowChoiceLane, locks input and
    /// sends the choice; ShowChoiceLoria carries the reply.
    /// </summary>
    void ChoiceActhan()
    {
        modechoice = CHOICE_ACTHAN;
        listButtonLanes[0].transform.localPosition = new Vector3(586, 216, 300);
        listButtonLanes[1].transform.localPosition = new Vector3(586, 32f, 300);
        listButtonLanes[2].transform.localPosition = new Vector3(586, -145f, 300);
        LockScene.Instance.gameObject.SetActive(true);
        AdPlaceholder.DoChoiceVipChoice(camID, CHOICE_ACTHAN);
    }
    /// <summary>
    /// Mirror of ChoiceActhan: buttons go to the left edge (x -586) and CHOICE_LIENMINH is sent.
    /// </summary>
    void ChoiceLienMinh()
    {
        modechoice = CHOICE_LIENMINH;
        listButtonLanes[0].transform.localPosition = new Vector3(-586, 216, 300);
        listButtonLanes[1].transform.localPosition = new Vector3(-586, 32f, 300);
        listButtonLanes[2].transform.localPosition = new Vector3(-586, -145f, 300);
        LockScene.Instance.gameObject.SetActive(true);
        AdPlaceholder.DoChoiceVipChoice(camID, CHOICE_LIENMINH);
    }


    #endregion
    #region Show Stage .

    /// <summary>
    /// Unlocks input on every call, but snapshots from another camp are dropped without being
    /// drawn.
    /// </summary>
    public void ShowStage(int _attPosition, int _defPosition, string[] _listPlayerNameLane, int lane, int _camID)
    {
        LockScene.Instance.gameObject.SetActive(false);
        if (camID == _camID)
        { 
            StartCoroutine(PlayStage(_attPosition, _defPosition, _listPlayerNameLane, lane));
        }
    }
    /// <summary>
    /// Slot j is drawn at x = -715 + 130*j, and lane 0, 1 or 2 at y = 180, 0 or -180. Attackers
    /// fill slots up to _attPosition and defenders fill slots from _defPosition. Slot 1 (x -585) is
    /// the attacker gate and slot 10 (x 585) the defender gate; for example slot 10 in lane 1 is at
    /// (585, 0).
    /// </summary>
    IEnumerator PlayStage(int _attPosition, int _defPosition, string[] _listPlayerNameLane, int lane)
    {
        // lane must be 0, 1 or 2; any other value leaves oldA null. The names array is read at j+1
        // and checked against 12-slot snapshots, so it needs exactly 12 entries.
        string[] oldA = null;
        if (lane == 0)
            oldA = this.oldAllPositions;
        else if (lane == 1)
            oldA = this.oldAllPositions2;
        else if (lane == 2)
            oldA = oldAllPositions3;

        // For each slot, first find out whether the hero that was here has left, then place
        // whoever is here now.
        for (int j = 0; j < _listPlayerNameLane.Length; j++)
        {
            // An attacker that is in neither the same slot nor one slot ahead has left the lane; j
            // < 11 keeps the j+1 lookup inside the array.
            if (j < 11 && listAtt.ContainsKey(oldA[j]) && !oldA[j].Equals(_listPlayerNameLane[j]) && !oldA[j].Equals(_listPlayerNameLane[j + 1]))
            {
                // An attacker leaving slot 9 either walked through the defender gate or was killed
                // by the defender in slot 10.
                if (j == 9)
                {
                    if (listAtt.ContainsKey(oldA[9]))
                    {
                        // If slot 10 was empty, held no defender, or its defender also left, the
                        // attacker is counted as passing the gate; otherwise it is shown as
                        // killed.
                        if (oldA[10].Equals(string.Empty) || (!listDef.ContainsKey(oldA[10])) ||
                                (listDef.ContainsKey(oldA[10]) && !oldA[10].Equals(_listPlayerNameLane[9]) && !oldA[10].Equals(_listPlayerNameLane[10])))
                        {
                            StartCoroutine(ShowGoGateDEF(listAtt[oldA[9]], lane));
                            listAtt.Remove(oldA[9]);
                        }
                        else
                        {
                            StartCoroutine(ShowPlayerDead(listAtt[oldA[j]], "ATTdeath"));

                            // The hero one slot ahead is taken as the killer; if that is the local
                            // hero, the kill count rises and the win animation plays.
                            if (oldA[j + 1].Equals(GlobalState.ActiveDeck.HeroName))
                            {
                                totalKilled++;
                                killedLabel.text = totalKilled + string.Empty;
                                StartCoroutine(SetEndMatchWin());
                            }
                            listAtt.Remove(oldA[j]);
                        }
                    }
                    else
                    {
                        StartCoroutine(ShowPlayerDead(listAtt[oldA[j]], "ATTdeath"));

                        if (oldA[j + 1].Equals(GlobalState.ActiveDeck.HeroName))
                        {
                            totalKilled++;
                            killedLabel.text = totalKilled + string.Empty;
                            StartCoroutine(SetEndMatchWin());
                        }
                        listAtt.Remove(oldA[j]);
                    }

                }
                else
                {
                    StartCoroutine(ShowPlayerDead(listAtt[oldA[j]], "ATTdeath"));

                    if (oldA[j + 1].Equals(GlobalState.ActiveDeck.HeroName))
                    {
                        totalKilled++;
                        killedLabel.text = totalKilled + string.Empty;
                        StartCoroutine(SetEndMatchWin());
                    }

                    listAtt.Remove(oldA[j]);
                }
            }
            else if (j > 0)
            {
                // A defender that is in neither the same slot nor one slot back has left the lane;
                // this check only runs when the attacker check above did not match.
                if (listDef.ContainsKey(oldA[j]))
                {
                    if (!oldA[j].Equals(_listPlayerNameLane[j]) && !oldA[j].Equals(_listPlayerNameLane[j - 1]))
                    {
                        // Mirror of the slot 9 case: a defender leaving slot 2 passes the attacker
                        // gate unless the attacker in slot 1 is still there.
                        if (j == 2)
                        {
                            if (listDef.ContainsKey(oldA[2]))
                            {
                                if (oldA[1].Equals(string.Empty) || (!listAtt.ContainsKey(oldA[1])) ||
                                        (listAtt.ContainsKey(oldA[1]) && !oldA[1].Equals(_listPlayerNameLane[2]) && !oldA[1].Equals(_listPlayerNameLane[1])))
                                {
                                    StartCoroutine(ShowGoGateATT(listDef[oldA[2]], lane));
                                    listDef.Remove(oldA[2]);
                                }
                                else
                                {
                                    StartCoroutine(ShowPlayerDead(listDef[oldA[j]], "DEFdeath"));

                                    // For defenders the killer is the hero one slot back, at j-1.
                                    if (oldA[j - 1].Equals(GlobalState.ActiveDeck.HeroName))
                                    {
                                        totalKilled++;
                                        killedLabel.text = totalKilled + string.Empty;
                                        StartCoroutine(SetEndMatchWin());
                                    }
                                    listDef.Remove(oldA[j]);
                                }
                            }
                            else
                            {
                                StartCoroutine(ShowPlayerDead(listDef[oldA[j]], "DEFdeath"));

                                if (oldA[j - 1].Equals(GlobalState.ActiveDeck.HeroName))
                                {
                                    totalKilled++;
                                    killedLabel.text = totalKilled + string.Empty;
                                    StartCoroutine(SetEndMatchWin());
                                }
                                listDef.Remove(oldA[j]);
                            }

                        }
                        else
                        {
                            StartCoroutine(ShowPlayerDead(listDef[oldA[j]], "DEFdeath"));
                            if (oldA[j - 1].Equals(GlobalState.ActiveDeck.HeroName))
                            {
                                totalKilled++;
                                killedLabel.text = totalKilled + string.Empty;
                                StartCoroutine(SetEndMatchWin());
                            }

                            listDef.Remove(oldA[j]);
                        }
                    }
                }
            }
            // Placement: a known hero that has just arrived at its own gate slot (1 or 10) gets
            // the portal animation; any other known hero runs to its slot over 0.5 s at depth 750.
            if (listAtt.ContainsKey(_listPlayerNameLane[j]))
            {
                if (j == 1 && !oldA[j].Equals(_listPlayerNameLane[j]))
                {
                    StartCoroutine(ShowSpawnPlayerATT(listAtt[_listPlayerNameLane[j]], lane));
                }
                else
                {
                    iTween.MoveTo(listAtt[_listPlayerNameLane[j]].gameObject, iTween.Hash("position", new Vector3(-715 + 130 * j, 180 - 180 * lane, 750), "time", .5f,
                         "easeType", iTween.EaseType.linear));
                    listAtt[_listPlayerNameLane[j]].Play("ATTrun");
                    listAtt[_listPlayerNameLane[j]].PlayFromFrame(0);
                }
            }
            else if (listDef.ContainsKey(_listPlayerNameLane[j]))
            {
                if (j == 10 && !oldA[j].Equals(_listPlayerNameLane[j]))
                {
                    StartCoroutine(ShowSpawnPlayerDEF(listDef[_listPlayerNameLane[j]], lane));
                }
                else
                {
                    iTween.MoveTo(listDef[_listPlayerNameLane[j]].gameObject, iTween.Hash("position", new Vector3(-715 + 130 * j, 180 - 180 * lane, 750), "time", .5f,
                         "easeType", iTween.EaseType.linear));
                    listDef[_listPlayerNameLane[j]].Play("DEFrun");
                    listDef[_listPlayerNameLane[j]].PlayFromFrame(0);
                }
            }
            else if (!_listPlayerNameLane[j].Equals(string.Empty))
            {
                // An unknown non-empty name becomes a new sprite at depth 850, named and labelled
                // after the hero, with the name in green for the local hero. Slots between the two
                // fronts create nothing.
                tk2dSpriteAnimator player = null;
                if (j <= _attPosition)
                {


                    player = Instantiate(attPrefab, new Vector3(-715 + 130 * j, 180 - 180 * lane, 850),
                        Quaternion.identity) as tk2dSpriteAnimator;
                    listAtt.Add(_listPlayerNameLane[j], player);
                    player.transform.parent = transform;

                    player.name = _listPlayerNameLane[j];
                    player.transform.FindChild("name").GetComponent<tk2dTextMesh>().text = _listPlayerNameLane[j];
                    if (_listPlayerNameLane[j].Equals(GlobalState.ActiveDeck.HeroName))
                    {
                        player.transform.FindChild("name").GetComponent<tk2dTextMesh>().color = Color.green;
                    }
                }
                else if (j >= _defPosition)
                {
                    player = Instantiate(defPrefab, new Vector3(-715 + 130 * j, 180 - 180 * lane, 850),
                 Quaternion.identity) as tk2dSpriteAnimator;
                    listDef.Add(_listPlayerNameLane[j], player);
                    player.transform.parent = transform;

                    player.name = _listPlayerNameLane[j];
                    player.transform.FindChild("name").GetComponent<tk2dTextMesh>().text = _listPlayerNameLane[j];
                    if (_listPlayerNameLane[j].Equals(GlobalState.ActiveDeck.HeroName))
                    {
                        player.transform.FindChild("name").GetComponent<tk2dTextMesh>().color = Color.green;
                    }
                }


            }

        }
        // Fronts in touching slots, for example attacker 5 and defender 6, play both attack
        // animations; -1 and 12 mean that side has no front.
        if (_attPosition + 1 == _defPosition && _attPosition != -1 && _defPosition != 12)
        {
            if (!_listPlayerNameLane[_attPosition].Equals(string.Empty))
            {
                listAtt[_listPlayerNameLane[_attPosition]].Play("ATTattack");

            }
            if (!_listPlayerNameLane[_defPosition].Equals(string.Empty))
            {
                listDef[_listPlayerNameLane[_defPosition]].Play("DEFattack");
            }
            // The fight banner only appears when the local hero is one of the two fighting.
            if (_listPlayerNameLane[_attPosition].Equals(GlobalState.ActiveDeck.HeroName) || _listPlayerNameLane[_defPosition].Equals(GlobalState.ActiveDeck.HeroName))
            {
                StartCoroutine(SetFight());
            }
        }

        // The incoming array becomes the lane's snapshot, which the next call compares against.
        if (lane == 0)
            oldAllPositions = _listPlayerNameLane;
        else if (lane == 1)
            oldAllPositions2 = _listPlayerNameLane;
        else if (lane == 2)
            oldAllPositions3 = _listPlayerNameLane;

        yield return new WaitForSeconds(2f);
    }
    /// <summary>
    /// Removes the sprite after 0.25 s; the death animation name is not used here.
    /// </summary>
    IEnumerator ShowPlayerDead(tk2dSpriteAnimator animator, string dead)
    {

        yield return new WaitForSeconds(.25f);
        Destroy(animator.gameObject);

    }
    /// <summary>
    /// Shows the lane's attacker portal, moves the sprite to the gate at x -585 after 0.5 s and
    /// hides the portal 0.8 s later.
    /// </summary>
    IEnumerator ShowSpawnPlayerATT(tk2dSpriteAnimator player, int lane)
    {
        spawnATT[lane].gameObject.SetActive(true);
        spawnATT[lane].PlayFromFrame(0);
        yield return new WaitForSeconds(.5f);

        player.transform.position = new Vector3(-585, 180 - 180 * lane, 850);
        yield return new WaitForSeconds(.8f);

        spawnATT[lane].gameObject.SetActive(false);

    }
    IEnumerator ShowSpawnPlayerDEF(tk2dSpriteAnimator player, int lane)
    {
        spawnDEF[lane].gameObject.SetActive(true);
        spawnDEF[lane].PlayFromFrame(0);
        yield return new WaitForSeconds(.5f);

        player.transform.position = new Vector3(585, 180 - 180 * lane, 850);
        yield return new WaitForSeconds(.8f);

        spawnDEF[lane].gameObject.SetActive(false);

    }
    /// <summary>
    /// Runs the sprite to the defender gate (x 585) while that portal plays, then destroys both
    /// sprite and portal display after 0.7 s.
    /// </summary>
    IEnumerator ShowGoGateDEF(tk2dSpriteAnimator player, int lane)
    {

        iTween.MoveTo(player.gameObject, iTween.Hash("position", new Vector3(585, 180 - 180 * lane, 750), "time", .5f,
                    "easeType", iTween.EaseType.linear));

        spawnDEF[lane].gameObject.SetActive(true);
        spawnDEF[lane].PlayFromFrame(0);
        yield return new WaitForSeconds(.7f);

        Destroy(player.gameObject);
        spawnDEF[lane].gameObject.SetActive(false);

    }
    IEnumerator ShowGoGateATT(tk2dSpriteAnimator player, int lane)
    {
        iTween.MoveTo(player.gameObject, iTween.Hash("position", new Vector3(-585, 180 - 180 * lane, 750), "time", .5f,
                 "easeType", iTween.EaseType.linear));
        spawnATT[lane].gameObject.SetActive(true);
        spawnATT[lane].PlayFromFrame(0);
        yield return new WaitForSeconds(.7f);

        Destroy(player.gameObject);
        spawnATT[lane].gameObject.SetActive(false);

    }
    /// <summary>
    /// Called when the local hero dies; _countDown is the number of seconds before the lane buttons
    /// come back.
    /// </summary>
    public void ShowDie(int _countDown)
    {


        StartCoroutine(SetShowDie(_countDown));

    }
    /// <summary>
    /// After 1 s it plays the lose animation, hides the lanes and starts Countdown, whose first
    /// tick comes one second later.
    /// </summary>
    IEnumerator SetShowDie(int _countDown)
    {
        yield return new WaitForSeconds(1f);

        StartCoroutine(SetEndMatchLose());
        listButtonLanes[0].SetActive(false);
        listButtonLanes[1].SetActive(false);
        listButtonLanes[2].SetActive(false);
        laneTime = _countDown;
        timeLanes.text = GlobalState.MyFormatTime(laneTime, false);
        timeLanes.gameObject.SetActive(true);
        CancelInvoke("Countdown");
        InvokeRepeating("Countdown", 1, 1);
    }
    /// <summary>
    /// Start-of-lanes signal for this camp: slides the banner's two children to local x 0, shows
    /// the lane buttons and restarts the time2 countdown.
    /// </summary>
    public void ShowStartLane(int _camID, int _time2)
    {

        ThreadControl.QueueOnMainThread(() =>
        {

            if (camID == _camID)
            {
                startShowOject.gameObject.SetActive(true);
                time2 = _time2;
                iTween.MoveTo(startShowOject.transform.GetChild(0).gameObject, iTween.Hash("x", 0, "time", 0.85f, "islocal", true,
            "easeType", iTween.EaseType.linear));
                iTween.MoveTo(startShowOject.transform.GetChild(1).gameObject, iTween.Hash("x", 0, "time", 0.85f, "islocal", true,
            "easeType", iTween.EaseType.linear));
                ShowChoiceLane();
                timeLanes.gameObject.SetActive(false);

                // The sound only plays when GlobalState.Multiplier is 1.
                if (GlobalState.Multiplier == 1)
                    this.gameObject.audio.PlayOneShot(LoadAssetFromAssetBundle.Instance.bundleSound.Load("166") as AudioClip);
                // The banner is destroyed 2 s later, after its slide-in has ended.
                Destroy(startShowOject.gameObject, 2f);
                if (time2 > 0)
                    timeLabel2.text = LanguageManager.GetText("WarClanScreenLabel31") + GlobalState.MyFormatTime(time2, false);
                else
                    timeLabel2.text = string.Empty;
                CancelInvoke("CountDownTime2");
                InvokeRepeating("CountDownTime2", 0, 1);
            }
        });
    }
    /// <summary>
    /// Places the buttons on the chosen side and shows them; Countdown, ShowStartLane and
    /// ShowLoriaSeq all go through here to bring the lanes back.
    /// </summary>
    public void ShowChoiceLane()
    {

        ThreadControl.QueueOnMainThread(() =>
        {
            if (modechoice == CHOICE_LIENMINH)
            {
                listButtonLanes[0].transform.localPosition = new Vector3(-586, 216, 300);
                listButtonLanes[1].transform.localPosition = new Vector3(-586, 32f, 300);
                listButtonLanes[2].transform.localPosition = new Vector3(-586, -145f, 300);

            }
            else
            {
                listButtonLanes[0].transform.localPosition = new Vector3(586, 216, 300);
                listButtonLanes[1].transform.localPosition = new Vector3(586, 32f, 300);
                listButtonLanes[2].transform.localPosition = new Vector3(586, -145f, 300);
            }

            // Also hides the wait timer, because the buttons replace it.
            LockScene.Instance.gameObject.SetActive(false);
            listButtonLanes[0].SetActive(true);
            listButtonLanes[1].SetActive(true);
            listButtonLanes[2].SetActive(true);
            timeLanes.gameObject.SetActive(false);
        });
    }

    /// <param name="time">thời gian ẩn</param>
    public void HiddenChoiceLane(int time)
    {

        // Hides the lanes for the given number of seconds; Countdown shows them again when the
        // time runs out.
        ThreadControl.QueueOnMainThread(() =>
        {
            LockScene.Instance.gameObject.SetActive(false);
            laneTime = time;
            timeLanes.gameObject.SetActive(true);
            CancelInvoke("Countdown");
            InvokeRepeating("Countdown", 1, 1);
            listButtonLanes[0].SetActive(false);
            listButtonLanes[1].SetActive(false);
            listButtonLanes[2].SetActive(false);
        });
    }
    public void HiddenChoiceLane()
    {

        // Hides the lanes with no timer, so they stay hidden until something calls ShowChoiceLane.
        ThreadControl.QueueOnMainThread(() =>
        {
            LockScene.Instance.gameObject.SetActive(false);

            listButtonLanes[0].SetActive(false);
            listButtonLanes[1].SetActive(false);
            listButtonLanes[2].SetActive(false);
        });
    }
    /// <summary>
    /// For this camp only, shows a notice whose action is the Back method on this object.
    /// </summary>
    public void CheckAFK(int _camID)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            if (camID == _camID)
            {
                ThongBao.Instance.ShowInfo(LanguageManager.GetText("WarClanScreenLabel20"), this.gameObject, "Back");
                LockScene.Instance.gameObject.SetActive(false);
            }
        });
    }
    #endregion

    /// <summary>
    /// The new line is added last, but the rebuild puts each line before the previous ones, so the
    /// newest shows on top; for lines A, B, C the text is "C\nB\nA\n".
    /// </summary>
    public void ShowMultiKill(string name, int count)
    {
        listLogs.Add("^C7fff00ff" + name + "^Cffffffff" + LanguageManager.GetText("WarClanScreenLabel15") + count + LanguageManager.GetText("WarClanScreenLabel16"));
        // Keeps at most three lines, dropping the oldest first.
        while (listLogs.Count > 3)
        {
            listLogs.RemoveAt(0);
        }
        logWar.text = string.Empty;
        foreach (var log in listLogs)
        {
            logWar.text = log + "\n" + logWar.text;
        }
    }
    public void ShowSlain(string nameBeKill, string nameKill)
    {

        listLogs.Add("^C7fff00ff" + nameKill + "^Cffffffff" + LanguageManager.GetText("WarClanScreenLabel17") + "^Cff0000ff" + nameBeKill + "^Cffffffff.");
        while (listLogs.Count > 3)
        {
            listLogs.RemoveAt(0);
        }
        logWar.text = string.Empty;
        foreach (var log in listLogs)
        {
            logWar.text = log + "\n" + logWar.text;
        }
    }
    /// <summary>
    /// Unlike ShowLoriaSeq, this always shows the bracketed score, even when it is 0.
    /// </summary>
    public void ShowScore(int score1, int score2)
    {
        scoreATT.text = LanguageManager.GetText("WarClanScreenLabel2") + "[" + score1 + "]";
        scoreDEF.text = LanguageManager.GetText("WarClanScreenLabel2") + "[" + score2 + "]";
    }
    /// <summary>
    /// Ticks once a second: laneTime 3 shows 2, 1, 0, and at 0 the repeat stops and the lane
    /// buttons come back.
    /// </summary>
    void Countdown()
    {
        if ((laneTime -= 1) <= 0)
        {
            CancelInvoke("Countdown");
            ShowChoiceLane();
            timeLanes.text = string.Empty;
        }
        timeLanes.text = GlobalState.MyFormatTime(laneTime, false);
    }
    /// <summary>
    /// Lanes are sent as 1, 2 and 3 (Top, Mid, Bot), unlike the 0-based lane index PlayStage
    /// receives; input stays locked until the reply arrives.
    /// </summary>
    public void Top()
    {
        AdPlaceholder.SetVuotAi(1);
        LockScene.Instance.gameObject.SetActive(true);
    }
    public void Mid()
    {
        AdPlaceholder.SetVuotAi(2);
        LockScene.Instance.gameObject.SetActive(true);
    }
    public void Bot()
    {
        AdPlaceholder.SetVuotAi(3);
        LockScene.Instance.gameObject.SetActive(true);
    }
    /// <summary>
    /// Returns to the scene recorded in type; with type 0 no scene is loaded, but type is still
    /// reset.
    /// </summary>
    public void Back()
    {
        ThongBao.Instance.gameObject.SetActive(false);
        if (type == 2)
            LockScene.Instance.LoadLevel("WorldScreen");
        else if (type == 1)
            LockScene.Instance.LoadLevel("PvpScreen");
        type = 0;
    }
    /// <summary>
    /// Clears the static field only when it still points here, so a replacement set up in Awake
    /// survives.
    /// </summary>
    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }
    #region CÒ
    /// <summary>
    /// Before the match has started (saved 0 or less) this shows the Loria notice instead of the
    /// encourage popup. The spinning effect is destroyed for good either way.
    /// </summary>
    void ShowPopupCoVu()
    {
        if (saved <= 0)
            thongBaoLoria.SetActive(true);
        else
            popupCovu.SetActive(true);
        Destroy(covuEffect);
    }
    void HidePopupCoVu()
    {
        popupCovu.SetActive(false);
    }
    void SendLoriaEncourage()
    {
        LockScene.Instance.gameObject.SetActive(true);
        AdPlaceholder.GetLoriaEncourage(camID);
    }
    void SendLoriaEncourageSilver()
    {
        LockScene.Instance.gameObject.SetActive(true);
        AdPlaceholder.GetLoriaEncourageSilver(camID);
    }
    /// <summary>
    /// Reply to either encourage request; it shows "label count/max" and releases the lock.
    /// </summary>
    public void SetCovu(int covuCount, int covuMax)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            covu.text = LanguageManager.GetText("WarClanScreenLabel0") + " " + covuCount + "/" + covuMax ;
            LockScene.Instance.gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// Opens the rank panel and asks for its data; ShowRankItem fills it and releases the lock.
    /// </summary>
    void ShowListRank()
    {
        listRank.SetActive(true);
        AdPlaceholder.GetBattleRank(camID);
        LockScene.Instance.gameObject.SetActive(true);
    }
    #endregion
    /// <summary>
    /// Builds three line-aligned columns (name, level and points) in one pass.
    /// </summary>
    public void ShowRankItem(RankEntry[] listRankItem)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            listName.text = string.Empty;
            listLevel.text = string.Empty;
            listChienCong.text = string.Empty;
            for (int i = 0; i < listRankItem.Length; i++)
            {
                if (listRankItem[i] != null)
                {
                    // Before the 11th entry, a row of "..." separates the first ten.
                    if(i==10)
                    {
                        listName.text += "^C000000ff...\n";
                        listLevel.text += "...\n";
                        listChienCong.text += "...\n";

                    }
                    // Names from camp 1 are shown in red and all others in blue.
                    if (listRankItem[i].camp == 1)
                    {
                        listName.text += "^Cc70000ff" + listRankItem[i].HeroName + "\n";
                    }
                    else
                    {
                        listName.text += "^C43bcecff" + listRankItem[i].HeroName + "\n";
                    }
                    listLevel.text += listRankItem[i].level + "\n";
                    listChienCong.text += listRankItem[i].point + "\n";


                }
                else
                {
                    // A null entry still adds an empty row, so the three columns stay aligned.
                    listName.text += "\n";
                    listLevel.text += "\n";
                    listChienCong.text += "\n";
                }

            }
            LockScene.Instance.gameObject.SetActive(false);
        });
    }
    void CloseListRank()
    {
        listRank.SetActive(false);
    }
    void goToDeck()
    {
        LockScene.Instance.LoadLevel("EditDeckScreen");
    }

    /// <summary>
    /// The text must hold at least one '#': "label#id" shows "label" and keeps "id" for PlayMatch.
    /// </summary>
    public void ShowMatch(string s)
    {
        ThreadControl.QueueOnMainThread(() =>
        {

            StartCoroutine(SetShowMatch(s));
        });
    }
    /// <summary>
    /// Shows the fight animation after 0.5 s.
    /// </summary>
    IEnumerator SetFight()
    {
        yield return new WaitForSeconds(0.5f);
        fightAnimation.gameObject.SetActive(true);
        fightAnimation.Play("fight");
        fightAnimation.PlayFromFrame(0);
    }
    IEnumerator SetEndMatchLose()
    {
        fightAnimation.Play("lose");
        fightAnimation.PlayFromFrame(0);
        yield return new WaitForSeconds(0.5f);
        fightAnimation.gameObject.SetActive(false);
    }
    /// <summary>
    /// Plays the win animation and hides the animation object 0.5 s later; SetEndMatchLose does the
    /// same with "lose".
    /// </summary>
    IEnumerator SetEndMatchWin()
    {
        fightAnimation.Play("win");
        fightAnimation.PlayFromFrame(0);
        yield return new WaitForSeconds(0.5f);
        fightAnimation.gameObject.SetActive(false);

    }
    /// <summary>
    /// Waits 1 s, then splits the match string on '#'.
    /// </summary>
    IEnumerator SetShowMatch(string s)
    {
        yield return new WaitForSeconds(1f);
        string[] s1 = s.Split('#');

        chienBaoLabel.gameObject.SetActive(true);
        chienBaoLabel.text = s1[0];
        linkPlay = s1[1];
    }
    string linkPlay = string.Empty;
    /// <summary>
    /// Does nothing until SetShowMatch has stored an id.
    /// </summary>
    void PlayMatch()
    {

        if (!linkPlay.Equals(string.Empty))
        {
            AdPlaceholder.GetVipChoicePlay(2, linkPlay);
        }
    }
    /// <summary>
    /// Round is reset before the reply is handled; result 0, or no current map, shows a notice,
    /// result 1 opens WarScreen, and any other result does nothing.
    /// </summary>
    public void ShowNextScreenReplay(int result)
    {
        GlobalState.Round = 0;
        ThreadControl.QueueOnMainThread(() =>
        {
            LockScene.Instance.gameObject.SetActive(false);
            if (result == 0 || GlobalState.CurrentMap == null)
            {
                ThongBao.Instance.ShowInfo(LanguageManager.GetText("WarClanScreenLabel26"));
            }
            else if (result == 1)
            {

                LockScene.Instance.LoadLevel("WarScreen");
            }
        });


    }
    /// <summary>
    /// Fills the end panel: the heading depends on whether sizeWin is 0, equal to the stored side,
    /// or another value; the sprite and suffix depend on side and entry type.
    /// </summary>
    public void ShowEnd(int sizeWin, int expLoria,int congHienLoria,int silverLoria)
    {
        ThreadControl.QueueOnMainThread(() =>
        {
            // The grey colour set in the last branch is never reset here.
            if (sizeWin == 0)
            {
                endLabel.text = LanguageManager.GetText("WarClanScreenLabel30");

            }
            else if (sizeWin == modechoice)
            {
                endLabel.text = LanguageManager.GetText("WarClanScreenLabel28");

            }
            else
            {
                endLabel.text = LanguageManager.GetText("WarClanScreenLabel29");
                endLabel.color = new Color(0.5f, 0.5f, 0.5f, 1);
            }
            // Only the PvP entry (type 1) uses a different suffix per side; otherwise both sides
            // get the same suffix and only the sprite changes.
            if (type == 1)
            {
                if (modechoice == CHOICE_LIENMINH)
                {
                    endInfoLabel.text = LanguageManager.GetText("WarClanScreenLabel27") + LanguageManager.GetText("WarClanScreenLabel7");
                    endSprite.SetSprite("lien-minh-thang");
                }
                else
                {
                    endInfoLabel.text = LanguageManager.GetText("WarClanScreenLabel27") + LanguageManager.GetText("WarClanScreenLabel6");
                    endSprite.SetSprite("ac-than-thang");
                }
            }
            else
            {
                if (modechoice == CHOICE_LIENMINH)
                {
                    endInfoLabel.text = LanguageManager.GetText("WarClanScreenLabel27") + LanguageManager.GetText("WarClanScreenLabel32");
                    endSprite.SetSprite("lien-minh-thang");
                }
                else
                {
                    endInfoLabel.text = LanguageManager.GetText("WarClanScreenLabel27") + LanguageManager.GetText("WarClanScreenLabel32");
                    endSprite.SetSprite("ac-than-thang");
                }
            }
            endGroup.SetActive(true);

            expLoriaLabel.text = expLoria + string.Empty;
            congHienLoriaLabel.text = congHienLoria + string.Empty;
            silverLoriaLabel.text = silverLoria + string.Empty;

        });

    }
    /// <summary>
    /// Cuts from the last "(Creator" onward: "Ana(Creator Vàng)" becomes "Ana"; names without it
    /// come back unchanged.
    /// </summary>
    public string getHeroName(string heronameVip)
    {
        string heroname = heronameVip;
        if (heronameVip.Contains("(Creator"))
        {
            heroname = heroname.Substring(0, heroname.LastIndexOf("(Creator"));
        }
        return heroname;
    }
    /// <summary>
    /// Sends to the bare hero name but logs the full name locally, in both the global and the
    /// private list.
    /// </summary>
    public void SendHeroPrivateMessage(string heroname, string message)
    {
        AdPlaceholder.SendPrivateServerChat(getHeroName(heroname), message);
        ChatMessage mg = new ChatMessage();
        mg.heroname = string.Empty;
        // The "[Mật]" tag is what tab 1 filters on and what tab 0 shows as a private line.
        mg.message = "[Mật] Bạn gửi " + heroname + " : " + message;
        mg.colorcode = "f230c1FF";
        MessageLogs.logGlobals.Add(mg);
        MessageLogs.logPrivates.Add(mg);
    }


    #region Chat Entry Sector
    /// <summary>
    /// Clears the panel and replays the stored log for the chosen tab; infoMainTextChat must
    /// already exist, since it is used without a null check.
    /// </summary>
    public void ChangeTabChat(int indexTabChat)
    {
        if (indexTabChat == 0)
        {
            infoMainTextChat.clearTextChangeTab();
            infoMainTextChat.setChatFriend(false, string.Empty);
            ThreadControl.QueueOnMainThread(() =>
            {
                for (int i = 0; i < MessageLogs.logGlobals.Count; i++)
                {
                    // Tagged private and system lines go through checkHeroNames and keep their own
                    // colour; other lines are formatted from the hero name.
                    String ss = string.Empty + MessageLogs.logGlobals[i].message;
                    if (ss.Contains("[Mật]"))
                    {
                        ss = MessageLogs.checkHeroNames(ss);
                        infoMainTextChat.AddText(ss, MessageLogs.logGlobals[i].colorcode, false);
                    }
                    else if (ss.Contains("[System]"))
                    {
                        ss = MessageLogs.checkHeroNames(ss);
                        infoMainTextChat.AddText(ss, MessageLogs.logGlobals[i].colorcode, false);
                    }
                    else
                        if (MessageLogs.logGlobals[i].heroname.Contains("(Creator"))
                        {
                            // A creator-tagged line counts as the player's own if it contains the
                            // player's name, plus "(Creator" when isCreator is above 0; for
                            // example "Ana" with isCreator 2 matches "Ana(Creator Vàng)", and own
                            // lines get the fixed colour f230c1FF.
                            string heronameCreatorPattern = GlobalState.ActiveDeck.HeroName;
                            if (GlobalState.ActiveDeck.isCreator > 0)
                            {
                                heronameCreatorPattern += "(Creator";
                            }
                            if (MessageLogs.logGlobals[i].heroname.Contains(heronameCreatorPattern))
                            {
                                infoMainTextChat.AddText("^Cfdca00ff" + MessageLogs.logGlobals[i].heroname + "^Cf230c1FF" + " : " + ss, false);
                            }
                            else
                            {
                                infoMainTextChat.AddText("^Cfdca00ff" + MessageLogs.logGlobals[i].heroname + "^C" + MessageLogs.logGlobals[i].colorcode + " : " + ss, false);
                            }
                        }
                        else
                            if (MessageLogs.logGlobals[i].heroname.Equals(GlobalState.ActiveDeck.HeroName))
                        {
                            infoMainTextChat.AddText(MessageLogs.logGlobals[i].heroname + " : " + ss, "f230c1FF", false);
                        }
                        else
                        {
                            infoMainTextChat.AddText(MessageLogs.logGlobals[i].heroname + " : " + ss, MessageLogs.logGlobals[i].colorcode, false);
                        }
                }

                infoMainTextChat.setAllCollider();
            });

        }
        else if (indexTabChat == 1)
        {
            // The private tab lists only "[Mật]" lines; unlike the other tabs, it does not reset
            // the friend chat setting.
            infoMainTextChat.clearTextChangeTab();
            ThreadControl.QueueOnMainThread(() =>
            {
                for (int i = 0; i < MessageLogs.logPrivates.Count; i++)
                {
                    if (MessageLogs.logPrivates[i].message.Contains("[Mật]"))
                    {
                        String ss = string.Empty + MessageLogs.logPrivates[i].message;
                        ss = MessageLogs.checkHeroNames(ss);
                        infoMainTextChat.AddText(ss, MessageLogs.logPrivates[i].colorcode, false);
                    }
                }

                infoMainTextChat.setAllCollider();
            });
        }
        else if (indexTabChat == 2)
        {

            // The clan tab uses the same creator and own-name formatting as the global tab,
            // without the private and system cases.
            infoMainTextChat.clearTextChangeTab();
            infoMainTextChat.setChatFriend(false, string.Empty);
            ThreadControl.QueueOnMainThread(() =>
            {
                for (int i = 0; i < MessageLogs.logClans.Count; i++)
                {
                    String ss = string.Empty + MessageLogs.logClans[i].message;
                    if (MessageLogs.logClans[i].heroname.Contains("(Creator"))
                    {
                        string heronameCreatorPattern = GlobalState.ActiveDeck.HeroName;
                        if (GlobalState.ActiveDeck.isCreator > 0)
                        {
                            heronameCreatorPattern += "(Creator";
                        }
                        if (MessageLogs.logClans[i].heroname.Contains(heronameCreatorPattern))
                        {
                            infoMainTextChat.AddText("^Cfdca00ff" + MessageLogs.logClans[i].heroname + "^Cf230c1FF" + " : " + ss, false);
                        }
                        else
                        {
                            infoMainTextChat.AddText("^Cfdca00ff" + MessageLogs.logClans[i].heroname + "^C" + MessageLogs.logClans[i].colorcode + " : " + ss, false);
                        }
                    }
                    else
                        if (MessageLogs.logClans[i].heroname.Equals(GlobalState.ActiveDeck.HeroName))
                    {
                        infoMainTextChat.AddText(MessageLogs.logClans[i].heroname + " : " + ss, "f230c1FF", false);
                    }
                    else
                    {
                        infoMainTextChat.AddText(MessageLogs.logClans[i].heroname + " : " + ss, MessageLogs.logClans[i].colorcode, false);
                    }
                }

                infoMainTextChat.setAllCollider();
            });
        }
        else if (indexTabChat == 3)
        {

            // Tab 3 replays the same logClans list, printed as plain "name : message" lines with
            // own lines in f230c1FF.
            infoMainTextChat.clearTextChangeTab();
            infoMainTextChat.setChatFriend(false, string.Empty);
            ThreadControl.QueueOnMainThread(() =>
            {
                for (int i = 0; i < MessageLogs.logClans.Count; i++)
                {
                    if (!MessageLogs.logClans[i].heroname.Equals(GlobalState.ActiveDeck.HeroName))
                    {
                        infoMainTextChat.AddText(MessageLogs.logClans[i].heroname + " : " + MessageLogs.logClans[i].message, MessageLogs.logClans[i].colorcode, false);
                    }
                    else
                    {
                        infoMainTextChat.AddText(MessageLogs.logClans[i].heroname + " : " + MessageLogs.logClans[i].message, "f230c1FF", false);
                    }

                }

                infoMainTextChat.setAllCollider();
            });
        }
    }
  
    /// <summary>
    /// Creates the chat panel from the GroupChat resource, attaches it under this screen and
    /// registers this screen as its listener.
    /// </summary>
    public void showChat()
    {
        infoMainTextChat = (Instantiate(Resources.Load("GroupChat", typeof(InfoMainTextChat))) as InfoMainTextChat);
        infoMainTextChat.transform.parent = this.gameObject.transform;
        infoMainTextChat.transform.position = new Vector3(-562f, -268f, 200);
        infoMainTextChat.setMessageListener(this);
      

        // Only the global tab is filled at creation; other tabs stay empty until ChangeTabChat
        // runs.
        if (infoMainTextChat.getSelectedTabIndex() == 0)
        {
            ThreadControl.QueueOnMainThread(() =>
            {
                for (int i = 0; i < MessageLogs.logGlobals.Count; i++)
                {
                    String ss = string.Empty + MessageLogs.logGlobals[i].message;
                    if (ss.Contains("[Mật]"))
                    {
                        ss = MessageLogs.checkHeroNames(ss);
                        infoMainTextChat.AddText(ss, MessageLogs.logGlobals[i].colorcode, false);
                    }
                    else if (ss.Contains("[System]"))
                    {
                        ss = MessageLogs.checkHeroNames(ss);
                        infoMainTextChat.AddText(ss, MessageLogs.logGlobals[i].colorcode, false);
                    }
                    else
                        if (MessageLogs.logGlobals[i].heroname.Contains("(Creator"))
                    {
                        string heronameCreatorPattern = GlobalState.ActiveDeck.HeroName;
                        if (GlobalState.ActiveDeck.isCreator > 0)
                        {
                            heronameCreatorPattern += "(Creator";
                        }
                        if (MessageLogs.logGlobals[i].heroname.Contains(heronameCreatorPattern))
                        {
                            infoMainTextChat.AddText("^Cfdca00ff" + MessageLogs.logGlobals[i].heroname + "^Cf230c1FF" + " : " + ss, false);
                        }
                        else
                        {
                            infoMainTextChat.AddText("^Cfdca00ff" + MessageLogs.logGlobals[i].heroname + "^C" + MessageLogs.logGlobals[i].colorcode + " : " + ss, false);
                        }
                    }
                    else
                            if (MessageLogs.logGlobals[i].heroname.Equals(GlobalState.ActiveDeck.HeroName))
                    {
                        infoMainTextChat.AddText(MessageLogs.logGlobals[i].heroname + " : " + ss, "f230c1FF", false);
                    }
                    else
                    {
                        infoMainTextChat.AddText(MessageLogs.logGlobals[i].heroname + " : " + ss, MessageLogs.logGlobals[i].colorcode, false);
                    }

                }

                infoMainTextChat.setAllCollider();
            });
        }

    }
    /// <summary>
    /// Its signature matches Unity's Component.SendMessage(string), so calls made through a
    /// WarClanScreen reference reach this method instead.
    /// </summary>
    public void SendMessage(string message)
    {
        UnityEngine.Debug.Log("Chat gi the:" + message);
        // Depending on the selected tab, the action on the event is completely different
        if (infoMainTextChat.getSelectedTabIndex() == 0)
        {
            AdPlaceholder.SendGlobalChat(MessageLogs.roomGlobalId, message);

            ChatMessage mg = new ChatMessage();
            mg.heroname = GlobalState.ActiveDeck.HeroName;
            // isCreator 1 to 4 appends a rank suffix starting with "(Creator ", which
            // ChatReceiveMessage looks for to colour the name gold.
            if (GlobalState.ActiveDeck.isCreator == 1)
                mg.heroname += "(Creator Bạc)";
            else if (GlobalState.ActiveDeck.isCreator == 2)
                mg.heroname += "(Creator Vàng)";
            else if (GlobalState.ActiveDeck.isCreator == 3)
                mg.heroname += "(Creator Kim Cương)";
            else if (GlobalState.ActiveDeck.isCreator == 4)
                mg.heroname += "(Creator Á Thần)";
            mg.message = message;
            mg.colorcode = "f230c1FF";
            MessageLogs.logGlobals.Add(mg);
        }
        else if (infoMainTextChat.getSelectedTabIndex() == 2)
        {
            AdPlaceholder.SendGlobalChat(MessageLogs.roomClanId, message);

            ChatMessage mg = new ChatMessage();
            mg.heroname = GlobalState.ActiveDeck.HeroName;
            if (GlobalState.ActiveDeck.isCreator == 1)
                mg.heroname += "(Creator Bạc)";
            else if (GlobalState.ActiveDeck.isCreator == 2)
                mg.heroname += "(Creator Vàng)";
            else if (GlobalState.ActiveDeck.isCreator == 3)
                mg.heroname += "(Creator Kim Cương)";
            else if (GlobalState.ActiveDeck.isCreator == 4)
                mg.heroname += "(Creator Á Thần)";
            mg.message = message;
            mg.colorcode = "f230c1FF";
            MessageLogs.logClans.Add(mg);

        }
        else if (infoMainTextChat.getSelectedTabIndex() == 3)
        {
            // Race messages are sent without a local log entry.
            AdPlaceholder.SendGlobalChat(MessageLogs.roomRaceId, message);
        }
    }
    
    /// <summary>
    /// Nulling the field lets ChatReceiveMessage skip drawing once the panel is gone.
    /// </summary>
    public void hideChat()
    {
        Destroy(infoMainTextChat.gameObject);
        infoMainTextChat = null;
    }
    /// <summary>
    /// Only logs whether the send succeeded; 1 means success and any other value failure.
    /// </summary>
    public void ChatSendMessage(int success)
    {
        UnityEngine.Debug.Log("Gui tin nhan:" + success);
        if (success == 1)
        {
          
            UnityEngine.Debug.Log("Gui tin thanh cong");
        }
        else
        {
            UnityEngine.Debug.Log("Gửi tin không thành công.");
        }

    }
    /// <summary>
    /// Incoming lines are only drawn when the chat exists, is visible and shows the matching tab.
    /// Nothing is stored in MessageLogs here. The race room draws into tab 3, the clan room into
    /// tab 2.
    /// </summary>
    public void ChatReceiveMessage(int roomChatId, string heroname, string message, string colorCode)
    {
        // Global lines: a "(Creator " name is shown in gold before a coloured message, other names
        // share the line colour, and an empty name leaves the bare message.
        if (roomChatId == MessageLogs.roomGlobalId)
        {
            string ss = string.Empty;
            if (!heroname.Equals(string.Empty))
            {
                if (heroname.Contains("(Creator "))
                {
                    ss = "^Cfdca00ff" + heroname + "^C" + colorCode + " : " + message;

                }
                else
                {
                    ss = "^C" + colorCode + heroname + " : " + message;
                }
            }
            else
            {
                ss = message;
            }
            // Private and system lines in the global room pass through checkHeroNames and are
            // drawn with their own colour code.
            if (message.Contains("[Mật]"))
            {

                ss = MessageLogs.checkHeroNames(ss);
                if (infoMainTextChat != null)
                    if (infoMainTextChat.gameObject.activeSelf)
                    {
                        if (infoMainTextChat.getSelectedTabIndex() == 0)
                        {
                            infoMainTextChat.AddText(ss, colorCode);
                        }
                    }

            }
            else if (message.Contains("[System]"))
            {
                ss = MessageLogs.checkHeroNames(ss);
                if (infoMainTextChat != null)
                    if (infoMainTextChat.gameObject.activeSelf)
                    {
                        if (infoMainTextChat.getSelectedTabIndex() == 0)
                        {
                            infoMainTextChat.AddText(ss, colorCode);
                        }
                    }
            }
            else
            {
                if (infoMainTextChat != null)
                    if (infoMainTextChat.gameObject.activeSelf)
                    {
                        if (infoMainTextChat.getSelectedTabIndex() == 0)
                        {
                            // The colour is already written into ss, so no colour argument is
                            // passed.
                            infoMainTextChat.AddText(ss);
                        }
                    }
            }
        }
        else if (roomChatId == MessageLogs.roomPrivateId)
        {
            // Private lines are drawn from the message alone; the hero name argument is not used.
            if (infoMainTextChat != null)
                if (infoMainTextChat.gameObject.activeSelf)
                {
                    if (infoMainTextChat.getSelectedTabIndex() == 1)
                    {
                        message = MessageLogs.checkHeroNames(message);
                        infoMainTextChat.AddText(message, colorCode);
                    }
                }
        }
        else if (roomChatId == MessageLogs.roomRaceId)
        {
            if (infoMainTextChat != null)
                if (infoMainTextChat.gameObject.activeSelf)
                {
                    if (infoMainTextChat.getSelectedTabIndex() == 3)
                    {
                        infoMainTextChat.AddText(heroname + " : " + message, colorCode);
                    }
                }
        }
        else if (roomChatId == MessageLogs.roomClanId)
        {
            if (infoMainTextChat != null)
                if (infoMainTextChat.gameObject.activeSelf)
                {
                    if (infoMainTextChat.getSelectedTabIndex() == 2)
                    {
                        infoMainTextChat.AddText(heroname + " : " + message, colorCode);
                    }
                }
        }
    }
    #endregion


}

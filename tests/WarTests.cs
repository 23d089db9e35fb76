/*
 * Drives the clan war screen with text commands that Play sends as server replies and button
 * presses. It then checks labels, lane buttons, spawned fighters, the requests queued on
 * GameServer and whether the screen is locked. Open resets the static type and camID before
 * loading the level, because both outlive a single screen and decide which request opening sends
 * and which camp's updates are accepted. Time-based behaviour is checked by advancing Play's clock
 * with Wait and Frame.
 */
using System.Linq;
using App;
using UnityEngine;
using Xunit;

public class WarTests
{
    /// <summary>
    /// From this camp 7 snapshot the tests read 5 and 0 as the two scores, 3 as the kill count, 70
    /// and 65 as the countdowns, and 4/10 and 6/10 as the side counts. Each countdown shows one
    /// second less, so 70 reads 01:09 and 65 reads 01:04.
    /// </summary>
    private const string Snapshot = "ShowLoriaSeq 2, 7, 1, 3, 1, 5, 0, 70, 65, 4, 6, 10, 10";

    private WarClanScreen war;

    /// <summary>
    /// Camp 7 is the camp every later command names, so updates naming any other camp are dropped.
    /// </summary>
    private WarClanScreen Open(string from = "PvpScreen")
    {
        WarClanScreen.type = 0;
        WarClanScreen.camID = 7;
        return war = Play.Open<WarClanScreen>("WarClanScreen", from);
    }

    private bool[] Lanes
    {
        get { return war.listButtonLanes.Select(l => l.activeSelf).ToArray(); }
    }

    private Transform Fighter(string name)
    {
        return war.transform.FindChild(name);
    }

    [Theory]
    [InlineData("PvpScreen", 0, "GetVuotAiInfo(1, 0)", null)]
    [InlineData("WorldScreen", 0, "GetVuotAiInfo(2, 7)", "PLAY AREA 2")]
    [InlineData("EditDeckScreen", 1, "GetVuotAiInfo(1, 7)", null)]
    [InlineData("EditDeckScreen", 2, "GetVuotAiInfo(2, 7)", "PLAY AREA 2")]
    [InlineData("EditDeckScreen", 0, null, null)]
    public void Opening_asks_the_server_by_the_level_left(string from, int keptType, string request, string background)
    {
        // The kept type matters when returning from EditDeckScreen: 1 and 2 resend with camp 7,
        // and 0 sends nothing. PvpScreen asks with (1, 0). WorldScreen asks with (2, 7) and sets
        // the area background, which also hides nameTeam1.
        WarClanScreen.type = keptType;
        WarClanScreen.camID = 7;
        war = Play.Open<WarClanScreen>("WarClanScreen", from);

        Assert.Equal(request, Play.LastRequest);
        Assert.Equal(background, war.background.spriteName);
        Assert.Equal(background == null, war.nameTeam1.activeSelf);
        Assert.True(Play.Locked);
        Assert.False(war.thongBaoLoria.activeSelf);
    }

    [Fact]
    public void A_newer_screen_stays_the_instance_after_the_older_is_destroyed()
    {
        Open();
        WarClanScreen newer = (WarClanScreen)UnityEngine.Object.Instantiate(war);
        Play.Frame();

        Assert.Same(newer, WarClanScreen.Instance);
    }

    [Fact]
    public void The_Loria_notice_shows_while_its_time_runs_and_closes()
    {
        Open();
        // A running timeLoria at the moment the level loads turns the notice on. The reloaded
        // screen then has to be fetched again from Instance.
        EnergyCount.Instance.timeLoria = 5;
        LockScene.Instance.LoadLevel("WarClanScreen");
        Play.Frame();
        war = WarClanScreen.Instance;

        Assert.True(war.thongBaoLoria.activeSelf);
        Play.Run("CloseThongBaoLoria");
        Assert.False(war.thongBaoLoria.activeSelf);
    }

    [Fact]
    public void A_camp_snapshot_shows_scores_sides_lanes_kills_and_countdowns()
    {
        Open();
        Play.Run(Snapshot);

        Assert.Equal("Điểm[5]", war.scoreATT.text);
        Assert.Equal("Điểm", war.scoreDEF.text);
        Assert.True(war.popupChoice.activeSelf);
        Assert.Equal("4/10", war.labelTeam1.text);
        Assert.Equal("6/10", war.labelTeam2.text);
        Assert.Equal(new[] { true, true, true }, Lanes);
        Assert.Equal("3", war.killedLabel.text);
        Assert.Equal("01:09", war.timeLabel1.text);
        Assert.Equal("Bắt đầu sau 01:04", war.timeLabel2.text);
        Assert.False(Play.Locked);
    }

    [Fact]
    public void The_countdowns_tick_each_second_to_empty()
    {
        Open();
        // With countdowns of 2 and 0, the first shows 00:01 and the second is blank. covu is
        // visible while the first still runs, and one second later both are gone.
        Play.Run("ShowLoriaSeq 1, 7, 0, 0, 1, 0, 0, 2, 1, 0, 0, 10, 10");

        Assert.Equal("00:01", war.timeLabel1.text);
        Assert.Equal(string.Empty, war.timeLabel2.text);
        Assert.True(war.covu.gameObject.activeSelf);
        Play.Wait(1);
        Assert.Equal(string.Empty, war.timeLabel1.text);
        Assert.False(war.covu.gameObject.activeSelf);
    }

    [Fact]
    public void A_snapshot_without_a_sequence_only_unlocks()
    {
        Open();
        // A first argument of 0 leaves every label unset and keeps camID at 7 although camp 8 is
        // named; its only effect is the unlock.
        Play.Run("ShowLoriaSeq 0, 8, 1, 3, 1, 5, 0, 70, 65, 4, 6, 10, 10");

        Assert.False(Play.Locked);
        Assert.Null(war.scoreATT.text);
        Assert.Equal(7, WarClanScreen.camID);
    }

    [Fact]
    public void Side_choice_updates_show_the_counts()
    {
        Open();
        Play.Run(Snapshot);
        // The last argument adds to the kill count, 3 + 2 = 5, and the side count keeps the /10
        // from the snapshot.
        Play.Run("ShowChoiceLoria 0, 5, 6, 2");

        Assert.Equal("5/10", war.labelTeam1.text);
        Assert.Equal("5", war.killedLabel.text);

        // A first argument of 1 hides the side popup and drops the maximums, giving "7/" and "8/".
        // The kill count goes 5 + 1 = 6.
        Play.Run("ShowChoiceLoria 1, 7, 8, 1");

        Assert.False(war.popupChoice.activeSelf);
        Assert.Equal("7/", war.labelTeam1.text);
        Assert.Equal("8/", war.labelTeam2.text);
        Assert.Equal("6", war.killedLabel.text);
    }

    [Fact]
    public void Choosing_a_side_moves_the_lane_buttons_and_tells_the_server()
    {
        Open();
        // ChoiceActhan sends side 2, and ShowChoiceLane then places every lane button at x 586.
        // ChoiceLienMinh sends side 1 and mirrors them to x -586 at heights 216, 32 and -145.
        Play.Run("ChoiceActhan");

        Assert.Equal("DoChoiceVipChoice(7, 2)", Play.LastRequest);
        Assert.True(Play.Locked);
        Play.Run("ShowChoiceLane");
        Assert.All(war.listButtonLanes, l => Assert.Equal(586f, l.transform.localPosition.x));

        Play.Run("ChoiceLienMinh");

        Assert.Equal("DoChoiceVipChoice(7, 1)", Play.LastRequest);
        Assert.Equal(new[] { 216f, 32f, -145f }, war.listButtonLanes.Select(l => l.transform.localPosition.y));
        Assert.All(war.listButtonLanes, l => Assert.Equal(-586f, l.transform.localPosition.x));
    }

    [Fact]
    public void A_lane_update_spawns_fighters_and_starts_the_fight()
    {
        Open();
        // The lane has twelve slots. Slot 1 stands at (-585, 0, 850) and slot 10 at (585, 0, 850).
        // The fighter named Me in slot 9 faces Bob in slot 10, and the fight clip appears after
        // half a second.
        Play.Run("ShowStage 9, 10, [\"\", \"Ann\", \"\", \"\", \"\", \"\", \"\", \"\", \"\", \"Me\", \"Bob\", \"\"], 1, 7");

        Assert.Equal("(-585, 0, 850)", Fighter("Ann").position.ToString());
        Assert.Equal("(585, 0, 850)", Fighter("Bob").position.ToString());
        Assert.Equal(Color.green, Fighter("Me").FindChild("name").GetComponent<tk2dTextMesh>().color);
        Assert.Equal("Bob", Fighter("Bob").FindChild("name").GetComponent<tk2dTextMesh>().text);
        Assert.Equal("ATTattack", war.listAtt["Me"].clipName);
        Assert.Equal("DEFattack", war.listDef["Bob"].clipName);
        Play.Wait(0.5f);
        Assert.True(war.fightAnimation.gameObject.activeSelf);
        Assert.Equal("fight", war.fightAnimation.clipName);

        // Slot 10 is now empty, so Bob counts as killed: kills go to 1, the win clip plays and his
        // object is removed 0.3 seconds later. Ann moves to slot 2 at (-455, 0, 750) running.
        Play.Run("ShowStage 9, 12, [\"\", \"\", \"Ann\", \"\", \"\", \"\", \"\", \"\", \"\", \"Me\", \"\", \"\"], 1, 7");

        Assert.Equal("(-455, 0, 750)", Fighter("Ann").position.ToString());
        Assert.Equal("ATTrun", war.listAtt["Ann"].clipName);
        Assert.Equal("1", war.killedLabel.text);
        Assert.Equal("win", war.fightAnimation.clipName);
        Play.Wait(0.3f);
        Assert.Null(Fighter("Bob"));

        // Me has left slot 9 with slot 10 empty, so it passes the gate: it moves to (585, 0, 750)
        // and spawnDEF[1] shows. The kill count stays at 1, and both are gone after 0.7 seconds.
        Play.Run("ShowStage 3, 12, [\"\", \"\", \"\", \"Ann\", \"\", \"\", \"\", \"\", \"\", \"\", \"\", \"\"], 1, 7");

        Assert.Equal("(585, 0, 750)", Fighter("Me").position.ToString());
        Assert.True(war.spawnDEF[1].gameObject.activeSelf);
        Assert.Equal("1", war.killedLabel.text);
        Play.Wait(0.7f);
        Assert.Null(Fighter("Me"));
        Assert.False(war.spawnDEF[1].gameObject.activeSelf);
    }

    [Theory]
    [InlineData(9, "Me", false, true)]
    [InlineData(9, "", true, false)]
    [InlineData(5, "Me", false, true)]
    [InlineData(5, "Ann", false, false)]
    public void An_attacker_that_leaves_its_slot_dies_or_passes_the_gate(int slot, string front, bool gate, bool killedByMe)
    {
        Open();
        // A foe in slot faces front in slot + 1, then the foe's slot is cleared. With Me in front
        // the foe dies and kills read 1. With Ann in front it is removed without a kill. With
        // nobody in front of slot 9 it reaches the gate instead.
        string[] before = Enumerable.Repeat(string.Empty, 12).ToArray();
        before[slot] = "Foe";
        before[slot + 1] = front;
        Play.Run("ShowStage " + slot + ", " + (slot + 1) + ", " + System.Text.Json.JsonSerializer.Serialize(before) + ", 0, 7");
        string[] after = Enumerable.Repeat(string.Empty, 12).ToArray();
        after[slot + 1] = front;
        Play.Run("ShowStage -1, " + (slot + 1) + ", " + System.Text.Json.JsonSerializer.Serialize(after) + ", 0, 7");

        Assert.Equal(gate, war.spawnDEF[0].gameObject.activeSelf);
        Assert.Equal(killedByMe ? "1" : null, war.killedLabel.text);
        Assert.False(war.listAtt.ContainsKey("Foe"));
    }

    [Theory]
    [InlineData(2, "Me", false, true)]
    [InlineData(2, "", true, false)]
    [InlineData(6, "Me", false, true)]
    public void A_defender_that_leaves_its_slot_dies_or_passes_the_gate(int slot, string front, bool gate, bool killedByMe)
    {
        // The mirror case: a defender in slot faces front in slot - 1 and leaves. An empty front
        // at slot 2 shows spawnATT[0].
        Open();
        string[] before = Enumerable.Repeat(string.Empty, 12).ToArray();
        before[slot - 1] = front;
        before[slot] = "Foe";
        Play.Run("ShowStage " + (slot - 1) + ", " + slot + ", " + System.Text.Json.JsonSerializer.Serialize(before) + ", 0, 7");
        before[slot] = string.Empty;
        Play.Run("ShowStage " + (slot - 1) + ", 12, " + System.Text.Json.JsonSerializer.Serialize(before) + ", 0, 7");

        Assert.Equal(gate, war.spawnATT[0].gameObject.activeSelf);
        Assert.Equal(killedByMe ? "1" : null, war.killedLabel.text);
        Assert.False(war.listDef.ContainsKey("Foe"));
    }

    [Fact]
    public void A_lane_update_for_another_camp_is_dropped()
    {
        Open();
        Play.Run("ShowStage 1, 10, [\"\", \"Ann\", \"\", \"\", \"\", \"\", \"\", \"\", \"\", \"\", \"\", \"\"], 0, 8");

        Assert.Empty(war.listAtt);
        Assert.False(Play.Locked);
    }

    [Fact]
    public void Dying_hides_the_lane_buttons_until_the_lane_countdown_ends()
    {
        Open();
        Play.Run("ShowChoiceLane");
        // One second after ShowDie 2 the lose clip is playing, the buttons are hidden and the
        // countdown reads 00:02. It falls by one each second, and one frame after it runs out the
        // buttons return and the countdown hides.
        Play.Run("ShowDie 2");
        Play.Wait(1);

        Assert.Equal("lose", war.fightAnimation.clipName);
        Assert.Equal(new[] { false, false, false }, Lanes);
        Assert.Equal("00:02", war.timeLanes.text);
        Assert.True(war.timeLanes.gameObject.activeSelf);
        Play.Wait(1);
        Assert.Equal("00:01", war.timeLanes.text);
        Play.Wait(1);
        Play.Frame();
        Assert.Equal(new[] { true, true, true }, Lanes);
        Assert.False(war.timeLanes.gameObject.activeSelf);
    }

    [Fact]
    public void A_lane_start_shows_the_banner_and_the_buttons_with_its_sound()
    {
        Open();
        // Printed captures the run's log output. A start for camp 7 prints sound "166", shows the
        // banner with its second child at x 0, and displays 40 seconds as 00:39.
        string printed = Play.Printed("ShowStartLane 7, 40");

        Assert.Contains("WarClanScreen: sound \"166\"", printed);
        Assert.True(war.startShowOject.gameObject.activeSelf);
        Assert.Equal(0f, war.startShowOject.transform.GetChild(1).localPosition.x);
        Assert.Equal(new[] { true, true, true }, Lanes);
        Assert.Equal("Bắt đầu sau 00:39", war.timeLabel2.text);
        Play.Wait(2);
        Assert.Null(war.transform.FindChild("startShowOject"));

        Open();
        // With GlobalState.Multiplier at 2, neither camp 7 nor camp 8 prints a sound.
        GlobalState.Multiplier = 2;
        Assert.DoesNotContain("sound", Play.Printed("ShowStartLane 7, 40", "ShowStartLane 8, 40"));
    }

    [Fact]
    public void The_lane_buttons_hide_for_a_time_or_until_shown_and_fade_together()
    {
        Open();
        Play.Run("HiddenChoiceLane 2");

        Assert.Equal(new[] { false, false, false }, Lanes);
        Assert.True(war.timeLanes.gameObject.activeSelf);
        Play.Wait(2);
        Play.Frame();
        Assert.Equal(new[] { true, true, true }, Lanes);

        Play.Run("TweenedSomeValue 0.5");
        Assert.All(war.listButtonLanes, l => Assert.Equal(0.5f, l.GetComponent<tk2dSprite>().color.a));

        // Without a time the buttons stay hidden past two seconds. A tween while they are hidden
        // leaves the alpha at its last value, 0.5.
        Play.Run("HiddenChoiceLane");
        Play.Run("TweenedSomeValue 0.2");
        Play.Wait(2);
        Assert.Equal(new[] { false, false, false }, Lanes);
        Assert.Equal(0.5f, war.listButtonLanes[0].GetComponent<tk2dSprite>().color.a);
    }

    [Fact]
    public void Picking_a_lane_tells_the_server_and_locks()
    {
        Open();
        Play.Run("Top");
        Play.Run("Mid");
        Play.Run("Bot");

        // Skip(1) drops the request sent on opening, and Top, Mid and Bot map to 1, 2 and 3.
        Assert.Equal(new[] { "SetVuotAi(1)", "SetVuotAi(2)", "SetVuotAi(3)" }, GameServer.Requests.Skip(1));
        Assert.True(Play.Locked);
    }

    [Fact]
    public void The_AFK_notice_goes_back_on_OK()
    {
        Open();
        // Only an AFK check naming the open camp raises the notice. OK then returns to PvpScreen
        // and resets type to 0.
        Play.Run("CheckAFK 8");
        Assert.False(ThongBao.Instance.gameObject.activeSelf);

        Play.Run("CheckAFK 7");
        Assert.Equal("Bạn đã không hoạt động quá lâu.", ThongBao.Instance.textInfo.text);
        Assert.True(ThongBao.Instance.gameObject.activeSelf);
        Play.Run("ThongBao.OK");

        Assert.Equal("PvpScreen", Application.loadedLevelName);
        Assert.Equal(0, WarClanScreen.type);
        Assert.False(ThongBao.Instance.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("WorldScreen", "Back", "WorldScreen")]
    [InlineData("EditDeckScreen", "Back", "WarClanScreen")]
    [InlineData("PvpScreen", "goToDeck", "EditDeckScreen")]
    public void Back_and_the_deck_leave_for_their_levels(string from, string button, string level)
    {
        Open(from);
        Play.Run(button);
        Play.Frame();

        Assert.Equal(level, Application.loadedLevelName);
    }

    [Fact]
    public void The_war_log_keeps_the_last_three_newest_on_top_and_the_score_shows()
    {
        Open();
        // Four entries are logged and only the newest three remain, newest first, so the A and B
        // line is dropped. ShowSlain names the victim first, yet the line starts with the killer.
        Play.Run("ShowSlain \"A\", \"B\"");
        Play.Run("ShowMultiKill \"C\", 2");
        Play.Run("ShowSlain \"D\", \"E\"");
        Play.Run("ShowMultiKill \"F\", 3");
        Play.Run("ShowScore 0, 4");

        Assert.Equal("^C7fff00ffF^Cffffffff đã hạ liên tiếp 3 đối thủ!\n"
            + "^C7fff00ffE^Cffffffff đã hạ gục ^Cff0000ffD^Cffffffff.\n"
            + "^C7fff00ffC^Cffffffff đã hạ liên tiếp 2 đối thủ!\n", war.logWar.text);
        // ShowScore writes 0 as [0], unlike the snapshot, where a zero score leaves the bare
        // label.
        Assert.Equal("Điểm[0]", war.scoreATT.text);
        Assert.Equal("Điểm[4]", war.scoreDEF.text);
    }

    [Theory]
    [InlineData("PvpScreen", 0, 1, "Hòa!", "Phe thắng: Liên Minh", "lien-minh-thang")]
    [InlineData("PvpScreen", 2, 2, "Chiến thắng!", "Phe thắng: Ác Thần", "ac-than-thang")]
    [InlineData("WorldScreen", 2, 1, "Thất bại!", "Phe thắng: Bang hội", "lien-minh-thang")]
    public void The_end_of_war_shows_the_result_the_side_and_the_rewards(string from, int sizeWin, int side, string result, string info, string sprite)
    {
        Open(from);
        // sizeWin is compared with the side from this snapshot. 0 gives a draw, 2 against side 2 a
        // win, and 2 against side 1 a loss, which dims the label's red to 0.5.
        Play.Run("ShowLoriaSeq 1, 7, 0, 0, " + side + ", 0, 0, 0, 0, 0, 0, 0, 0");
        Play.Run("ShowEnd " + sizeWin + ", 120, 30, 500");

        Assert.Equal(result, war.endLabel.text);
        Assert.Equal(result == "Thất bại!" ? 0.5f : 1f, war.endLabel.color.r);
        Assert.Equal(info, war.endInfoLabel.text);
        Assert.Equal(sprite, war.endSprite.spriteName);
        Assert.True(war.endGroup.activeSelf);
        Assert.Equal(new[] { "120", "30", "500" }, new[] { war.expLoriaLabel.text, war.congHienLoriaLabel.text, war.silverLoriaLabel.text });
    }

    [Fact]
    public void Cheering_opens_asks_the_server_and_shows_the_count()
    {
        Open();
        // Before any snapshot the popup does not open, and the Loria notice shows instead. After a
        // snapshot, both encourage buttons send camp 7 and lock the screen until SetCovu and
        // HidePopupCoVu.
        Play.Run("ShowPopupCoVu");
        Assert.True(war.thongBaoLoria.activeSelf);
        Assert.Null(war.transform.FindChild("covuEffect"));

        Play.Run(Snapshot);
        Play.Run("ShowPopupCoVu");
        Assert.True(war.popupCovu.activeSelf);
        Play.Run("SendLoriaEncourage");
        Play.Run("SendLoriaEncourageSilver");
        Assert.Equal(new[] { "GetLoriaEncourage(7)", "GetLoriaEncourageSilver(7)" }, GameServer.Requests.Skip(1));
        Assert.True(Play.Locked);

        Play.Run("SetCovu 4, 10");
        Play.Run("HidePopupCoVu");

        Assert.Equal("Cổ vũ 4/10", war.covu.text);
        Assert.False(Play.Locked);
        Assert.False(war.popupCovu.activeSelf);
    }

    [Fact]
    public void The_ranking_lists_camps_in_colour_with_blank_rows_and_a_break_before_the_eleventh()
    {
        Open();
        Play.Run("ShowListRank");
        Assert.True(war.listRank.activeSelf);
        Assert.Equal("GetBattleRank(7)", Play.LastRequest);

        // Eleven rows, the second one null. camp is 1 for even i and 2 for odd i, so H0 and H2
        // take the first colour and H3 the second.
        string rows = string.Join(", ", Enumerable.Range(0, 11).Select(i => i == 1 ? "null" : "{\"camp\":" + (i % 2 + 1) + ",\"HeroName\":\"H" + i + "\",\"level\":" + i + ",\"point\":" + (2 * i) + "}"));
        Play.Run("ShowRankItem [" + rows + "]");

        // A null row leaves an empty line in every column, and a "..." line goes before the
        // eleventh row. Points are 2 * i, so H9 shows 18 and H10 shows 20.
        Assert.StartsWith("^Cc70000ffH0\n\n^Cc70000ffH2\n^C43bcecffH3\n", war.listName.text);
        Assert.EndsWith("^Cc70000ffH8\n^C43bcecffH9\n^C000000ff...\n^Cc70000ffH10\n", war.listName.text);
        Assert.StartsWith("0\n\n2\n", war.listLevel.text);
        Assert.EndsWith("18\n...\n20\n", war.listChienCong.text);
        Assert.False(Play.Locked);
        Play.Run("CloseListRank");
        Assert.False(war.listRank.activeSelf);
    }

    [Fact]
    public void A_match_report_shows_after_a_second_and_plays_its_link()
    {
        Open();
        // With no report yet, PlayMatch sends nothing beyond the opening request. ShowMatch splits
        // at #: the text before it becomes the label, and m42 is the id sent once the second has
        // passed.
        Play.Run("PlayMatch");
        Assert.Single(GameServer.Requests);

        Play.Run("ShowMatch \"Me hạ Bob#m42\"");
        Play.Wait(1);
        Play.Run("PlayMatch");

        Assert.Equal("Me hạ Bob", war.chienBaoLabel.text);
        Assert.True(war.chienBaoLabel.gameObject.activeSelf);
        Assert.Equal("GetVipChoicePlay(2, \"m42\")", Play.LastRequest);
    }

    [Fact]
    public void A_replay_opens_the_war_only_when_it_can()
    {
        Open();
        // Without a current map the replay fails with the notice and Round is reset to 0. Once a
        // map is set, the same command loads WarScreen.
        GlobalState.Round = 3;
        Play.Run("ShowNextScreenReplay 1");
        Assert.Equal("Không thể xem lại trận đấu này.", ThongBao.Instance.textInfo.text);
        Assert.Equal(0, GlobalState.Round);

        GlobalState.CurrentMap = new Map();
        Play.Run("ShowNextScreenReplay 1");

        Assert.Equal("WarScreen", Application.loadedLevelName);
    }

    [Fact]
    public void A_private_message_goes_to_the_bare_name_and_into_both_logs()
    {
        Open();
        // The bracketed suffix is cut for the request but kept in the log line, and the single
        // entry is shared by the global and private logs.
        Play.Run("SendHeroPrivateMessage \"Bob(Creator Vàng)\", \"hi\"");

        Assert.Equal("SendPrivateServerChat(\"Bob\", \"hi\")", Play.LastRequest);
        Assert.Equal("[Mật] Bạn gửi Bob(Creator Vàng) : hi", MessageLogs.logGlobals.Single().message);
        Assert.Same(MessageLogs.logGlobals[0], MessageLogs.logPrivates.Single());
        Assert.Equal("Abc", war.getHeroName("Abc(Creator Vàng)"));
        Assert.Equal("Abc", war.getHeroName("Abc"));
    }
}

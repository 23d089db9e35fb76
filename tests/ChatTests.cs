/*
 * Each test opens the WarClanScreen level through Play, fills the MessageLogs lists, runs command
 * lines and then reads the chat panel's text. xUnit makes a new instance for every test, so the
 * constructor's setup runs before each one. In the expected texts, ^C and eight hex digits come
 * before each coloured run.
 */
using System.Collections.Generic;
using System.Linq;
using App;
using UnityEngine;
using Xunit;

public class ChatTests
{
    private readonly WarClanScreen war;
    private InfoMainTextChat chat;

    public ChatTests()
    {
        WarClanScreen.camID = 7;
        war = Play.Open<WarClanScreen>("WarClanScreen");
        GlobalState.ActiveDeck.isCreator = 2;
    }

    /// <summary>
    /// The default colour 11223344 shows where a drawn line keeps its logged colour, as in
    /// ^C11223344Bob : d.
    /// </summary>
    private static void Log(List<ChatMessage> log, string heroname, string message, string colorcode = "11223344")
    {
        log.Add(new ChatMessage { heroname = heroname, message = message, colorcode = colorcode });
    }

    private void ShowChat()
    {
        Play.Run("showChat");
        // The panel exists under the war screen only after showChat, so it is looked up again
        // after each call.
        chat = war.gameObject.GetComponentInChildren<InfoMainTextChat>();
    }

    private string Shown
    {
        get { return chat.textChat.text; }
    }

    [Fact]
    public void Opening_the_chat_draws_the_global_log_with_its_colours()
    {
        Log(MessageLogs.logGlobals, "Me(Creator Vàng)", "a");
        Log(MessageLogs.logGlobals, "Mei(Creator Bạc)", "b");
        Log(MessageLogs.logGlobals, "Me", "c");
        Log(MessageLogs.logGlobals, "Bob", "d");
        Log(MessageLogs.logGlobals, string.Empty, "[Mật] Bạn gửi Bob(Creator Vàng) : hi");
        Log(MessageLogs.logGlobals, string.Empty, "[System] Ann(Creator Bạc) thắng");
        ShowChat();

        Assert.Same(war.transform, chat.transform.parent);
        Assert.Equal("(-562, -268, 200)", chat.transform.position.ToString());
        // By this text, a name ending in (Creator Vàng) or (Creator Bạc) is drawn in fdca00ff.
        // Text after the name Me takes f230c1FF instead of its logged colour. Such suffixes are
        // also cut from names inside a nameless message, so Bob(Creator Vàng) becomes Bob.
        Assert.Equal("^Cfdca00ffMe(Creator Vàng)^Cf230c1FF : a\n^Cfdca00ffMei(Creator Bạc)^C11223344 : b\n^Cf230c1FFMe : c\n"
            + "^C11223344Bob : d\n^C11223344[Mật] Bạn gửi Bob : hi\n^C11223344[System] Ann thắng", Shown);
    }

    [Fact]
    public void Each_tab_draws_its_own_log()
    {
        Log(MessageLogs.logGlobals, "Bob", "global");
        Log(MessageLogs.logPrivates, "Bob", "not private");
        Log(MessageLogs.logPrivates, string.Empty, "[Mật] Ann(Creator Bạc) gửi bạn : x");
        Log(MessageLogs.logClans, "Me(Creator Vàng)", "clan");
        Log(MessageLogs.logClans, "Me", "mine");
        ShowChat();

        // Tab 1 keeps only the [Mật] entry of logPrivates, so Bob's plain line is left out. Tabs 2
        // and 3 both draw logClans, but only tab 2 gives the suffixed name its fdca00ff colour.
        Play.Run("InfoMainTextChat.selectTab 1");
        Assert.Equal("^C11223344[Mật] Ann gửi bạn : x", Shown);
        Play.Run("InfoMainTextChat.selectTab 2");
        Assert.Equal("^Cfdca00ffMe(Creator Vàng)^Cf230c1FF : clan\n^Cf230c1FFMe : mine", Shown);
        Play.Run("InfoMainTextChat.selectTab 3");
        Assert.Equal("^C11223344Me(Creator Vàng) : clan\n^Cf230c1FFMe : mine", Shown);
        Play.Run("InfoMainTextChat.selectTab 0");
        Assert.Equal("^C11223344Bob : global", Shown);
    }

    [Fact]
    public void Sending_goes_to_the_room_of_the_tab_shown_or_to_the_chat_friend()
    {
        ShowChat();
        Play.Run("InfoMainTextChat.send \"a\"");
        Play.Run("InfoMainTextChat.selectTab 1");
        Play.Run("InfoMainTextChat.send \"b\"");
        Play.Run("InfoMainTextChat.selectTab 2");
        Play.Run("InfoMainTextChat.send \"c\"");
        Play.Run("InfoMainTextChat.selectTab 3");
        Play.Run("InfoMainTextChat.send \"d\"");
        Play.Run("InfoMainTextChat.setChatFriend true, \"Bob(Creator Vàng)\"");
        Play.Run("InfoMainTextChat.send \"e\"");

        // The first request is skipped. Tab 0 sends to room 1, tab 2 to room 3 and tab 3 to room
        // 4, while tab 1 sends nothing without a chat friend. The friend's name loses its suffix
        // and becomes Bob.
        Assert.Equal(new[] { "SendGlobalChat(1, \"a\")", "SendGlobalChat(3, \"c\")", "SendGlobalChat(4, \"d\")", "SendPrivateServerChat(\"Bob\", \"e\")" }, GameServer.Requests.GetRange(1, 4));
        // The sent a is logged under Me(Creator Vàng), and only c, sent from tab 2, lands in
        // logClans.
        Assert.Equal("Me(Creator Vàng)", MessageLogs.logGlobals[0].heroname);
        Assert.Equal("c", MessageLogs.logClans.Single().message);
    }

    [Fact]
    public void A_received_message_is_drawn_only_into_the_tab_of_its_room()
    {
        ShowChat();
        Play.Run("ChatReceiveMessage 1, \"Ann(Creator Bạc)\", \"hi\", \"ffffffff\"");
        Play.Run("ChatReceiveMessage 1, \"Bob\", \"yo\", \"aabbccdd\"");
        Play.Run("ChatReceiveMessage 1, \"\", \"[Mật] Bob(Creator Vàng) gửi bạn : x\", \"f230c1FF\"");
        Play.Run("ChatReceiveMessage 3, \"Ann\", \"clan\", \"ffffffff\"");

        // Only room-1 messages reach tab 0; the room-3 message from Ann is not drawn.
        Assert.Equal("^Cfdca00ffAnn(Creator Bạc)^Cffffffff : hi\n^CaabbccddBob : yo\n^Cf230c1FF[Mật] Bob gửi bạn : x", Shown);

        Play.Run("InfoMainTextChat.selectTab 2");
        Play.Run("ChatReceiveMessage 4, \"Cid\", \"race\", \"ffffffff\"");
        Play.Run("ChatReceiveMessage 3, \"Ann\", \"clan\", \"ffffffff\"");
        Play.Run("ChatReceiveMessage 2, \"Bob\", \"[Mật] private\", \"ffffffff\"");

        // On tab 2, only the room-3 message received after the switch shows. The room-4 and room-2
        // messages and the earlier room-3 message do not, and received room-1 messages never enter
        // logGlobals.
        Assert.Equal("^CffffffffAnn : clan", Shown);
        Assert.Empty(MessageLogs.logGlobals);
    }

    [Fact]
    public void Hiding_the_chat_removes_the_panel_and_later_messages_are_not_drawn()
    {
        ShowChat();
        Play.Run("hideChat");

        // GetComponentInChildren here also finds hidden components, so null means the panel was
        // removed, not just hidden.
        Assert.Null(war.gameObject.GetComponentInChildren<InfoMainTextChat>());
        // Play.Printed gives the output of one line. A message received after hiding must print no
        // error, and ChatSendMessage 1 and 0 still print their success and failure notices.
        Assert.DoesNotContain("error", Play.Printed("ChatReceiveMessage 1, \"Bob\", \"yo\", \"ffffffff\""));
        Assert.Contains("Gui tin thanh cong", Play.Printed("ChatSendMessage 1"));
        Assert.Contains("Gửi tin không thành công.", Play.Printed("ChatSendMessage 0"));
    }
}

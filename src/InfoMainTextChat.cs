using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chat panel (the "GroupChat" resource): its tabs (0 global, 1 private, 2 clan, 3 race), the
/// lines of the tab shown, and the send button, which hands the text to the listener.
/// </summary>
public class InfoMainTextChat : MonoBehaviour
{
    public tk2dTextMesh textChat;
    private List<string> lines = new List<string>();
    private int selectedTab;
    private bool chatFriend;
    private string friendName = string.Empty;
    private MessageMainInterface listener;

    public void AddText(string text)
    {
        this.AddText(text, true);
    }

    /// <summary>
    /// With redraw false the line is only kept, and setAllCollider draws it later.
    /// </summary>
    public void AddText(string text, bool redraw)
    {
        this.lines.Add(text);
        if (redraw)
        {
            this.setAllCollider();
        }
    }

    public void AddText(string text, string colorCode)
    {
        this.AddText(text, colorCode, true);
    }

    public void AddText(string text, string colorCode, bool redraw)
    {
        this.AddText("^C" + colorCode + text, redraw);
    }

    /// <summary>
    /// Draws all kept lines.
    /// </summary>
    public void setAllCollider()
    {
        this.textChat.text = string.Join("\n", this.lines);
    }

    public void clearTextChangeTab()
    {
        this.lines.Clear();
        this.setAllCollider();
    }

    public void setChatFriend(bool isChatFriend, string heroname)
    {
        this.chatFriend = isChatFriend;
        this.friendName = heroname;
    }

    public int getSelectedTabIndex()
    {
        return this.selectedTab;
    }

    public void setMessageListener(MessageMainInterface listener)
    {
        this.listener = listener;
    }

    private void selectTab(int tab)
    {
        this.selectedTab = tab;
        this.listener.ChangeTabChat(tab);
    }

    private void send(string text)
    {
        if (this.chatFriend)
        {
            this.listener.SendHeroPrivateMessage(this.friendName, text);
        }
        else
        {
            this.listener.SendMessage(text);
        }
    }
}

using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// The chat logs kept across screens, and the ids of the chat rooms.
/// </summary>
public class MessageLogs
{
    public const int roomGlobalId = 1;
    public const int roomPrivateId = 2;
    public const int roomClanId = 3;
    public const int roomRaceId = 4;
    public static List<ChatMessage> logGlobals = new List<ChatMessage>();
    public static List<ChatMessage> logPrivates = new List<ChatMessage>();
    public static List<ChatMessage> logClans = new List<ChatMessage>();

    /// <summary>
    /// Drops each hero name's "(Creator …)" tag, e.g. "[Mật] Bạn gửi Abc(Creator Vàng) : hi" gives
    /// "[Mật] Bạn gửi Abc : hi".
    /// </summary>
    public static string checkHeroNames(string text)
    {
        return Regex.Replace(text, @"\(Creator[^)]*\)", string.Empty);
    }
}

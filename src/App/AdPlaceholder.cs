/*
 * Static pass-through calls: each method forwards its arguments, unchanged and unchecked, to
 * GameServer.Send after a fixed request name, and keeps no state of its own. The string literal
 * alone selects the request. Renaming a method leaves what is sent untouched, while editing a
 * literal changes it.
 */
using UnityEngine;

namespace App
{
    /// <summary>
    /// The requests that the screens make: each hands its name and values to the game's server
    /// connection, whose replies come back through the screens' public handlers.
    /// </summary>
    public sealed class AdPlaceholder
    {
        public static void BuyVipPack(int packId)
        {
            GameServer.Send("BuyVipPack", packId);
        }

        public static void GetVuotAiInfo(int type, int camID)
        {
            GameServer.Send("GetVuotAiInfo", type, camID);
        }

        public static void DoChoiceVipChoice(int camID, int choice)
        {
            GameServer.Send("DoChoiceVipChoice", camID, choice);
        }

        public static void SetVuotAi(int lane)
        {
            GameServer.Send("SetVuotAi", lane);
        }

        public static void GetLoriaEncourage(int camID)
        {
            GameServer.Send("GetLoriaEncourage", camID);
        }

        public static void GetLoriaEncourageSilver(int camID)
        {
            GameServer.Send("GetLoriaEncourageSilver", camID);
        }

        public static void GetBattleRank(int camID)
        {
            GameServer.Send("GetBattleRank", camID);
        }

        /// <summary>
        /// Sends a number and a string together, and forwards the link text with no check for null
        /// or empty.
        /// </summary>
        public static void GetVipChoicePlay(int type, string link)
        {
            GameServer.Send("GetVipChoicePlay", type, link);
        }

        public static void SendGlobalChat(int roomId, string message)
        {
            GameServer.Send("SendGlobalChat", roomId, message);
        }

        /// <summary>
        /// Addresses the recipient by hero name rather than by a numeric id.
        /// </summary>
        public static void SendPrivateServerChat(string heroname, string message)
        {
            GameServer.Send("SendPrivateServerChat", heroname, message);
        }
    }
}

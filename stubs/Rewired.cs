// Stand-in for Rewired (input): each player's buttons and axes, held or released by the host.
// Not Rewired; only what the scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerList players = new PlayerList();
    }

    public class PlayerList
    {
        readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

        public Player GetPlayer(int playerId)
            => byId.TryGetValue(playerId, out Player player) ? player : byId[playerId] = new Player();

        internal void Clear() => byId.Clear();

        internal void Roll()
        {
            foreach (Player player in byId.Values) player.buttons.Roll();
        }
    }

    public class Player
    {
        internal readonly Buttons buttons = new Buttons();
        readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public bool GetButtonDown(string actionName) => buttons.Down(actionName);
        public bool GetButtonUp(string actionName) => buttons.Up(actionName);
        public float GetAxis(string actionName) => axes.TryGetValue(actionName, out float value) ? value : 0;

        // What the host's device does: hold or release a button, set an axis.
        public void SetButton(string actionName, bool held) => buttons.Set(actionName, held);
        public void SetAxis(string actionName, float value) => axes[actionName] = value;
    }
}

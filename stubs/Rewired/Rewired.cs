// Stand-in for the Rewired input library: players whose buttons and axes a host sets by action name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();

        public class PlayerHelper
        {
            readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            // The same Player for an id every time.
            public Player GetPlayer(int playerId)
            {
                Player player;
                if (!byId.TryGetValue(playerId, out player))
                {
                    player = new Player();
                    byId[playerId] = player;
                }
                return player;
            }
        }
    }

    public class Player
    {
        readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // Held buttons and the frame on which each went down.
        readonly Dictionary<string, int> downFrames = new Dictionary<string, int>();

        public float GetAxis(string actionName)
        {
            float value;
            return axes.TryGetValue(actionName, out value) ? value : 0f;
        }

        public bool GetButton(string actionName)
        {
            return downFrames.ContainsKey(actionName);
        }

        // True only during the frame the button went down.
        public bool GetButtonDown(string actionName)
        {
            int downFrame;
            return downFrames.TryGetValue(actionName, out downFrame) && downFrame == Time.frameCount;
        }

        public void SetVibration(int motorIndex, float motorLevel, float duration)
        {
            Console.Out.WriteLine("vibration motor " + motorIndex + " level " + motorLevel.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + " for " + duration.ToString(System.Globalization.CultureInfo.InvariantCulture) + " s");
        }

        // Host side. A press counts as down on the next frame Engine.RunFrame runs; pressing a held
        // button again changes nothing.
        public void Press(string actionName)
        {
            if (!downFrames.ContainsKey(actionName))
                downFrames[actionName] = Time.frameCount + 1;
        }

        public void Release(string actionName)
        {
            downFrames.Remove(actionName);
        }

        public void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }
}

namespace Rewired.Integration.UnityUI
{
    public class RewiredStandaloneInputModule
    {
    }
}

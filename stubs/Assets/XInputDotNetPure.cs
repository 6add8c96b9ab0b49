// Stand-in for the XInputDotNet gamepad library (XInputDotNetPure: PlayerIndex, GamePadState, GamePad);
// own code, written from the game scripts' calls (XboxForceFeedbacck). It acts as the pad device:
// no pad is connected until the host connects one, and the last motor values set per pad are kept.
// Host-side, not part of the library: GamePad.Connect(PlayerIndex, bool) plugs or unplugs a pad and
// GamePad.Vibration(PlayerIndex) reads its (left, right) motor values; EngineHost.Reset unplugs all
// pads and stops all motors.
namespace XInputDotNetPure
{
    public enum PlayerIndex { One = 0, Two = 1, Three = 2, Four = 3 }

    public struct GamePadState
    {
        readonly bool connected;
        internal GamePadState(bool connected) { this.connected = connected; }
        public bool IsConnected { get { return connected; } }
    }

    public static class GamePad
    {
        static readonly bool[] connected = new bool[4];
        static readonly float[] left = new float[4], right = new float[4];

        static GamePad() { UnityStandIn.EngineHost.ResetHooks += Reset; }

        static void Reset()
        {
            for (int i = 0; i < 4; i++) { connected[i] = false; left[i] = right[i] = 0f; }
        }

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState(connected[(int)playerIndex]);
        }

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            left[(int)playerIndex] = leftMotor;
            right[(int)playerIndex] = rightMotor;
        }

        /// <summary>Host-side: plugs in (true) or unplugs (false) the pad of that player.</summary>
        public static void Connect(PlayerIndex playerIndex, bool isConnected)
        {
            connected[(int)playerIndex] = isConnected;
        }

        /// <summary>Host-side: the last motor values set on that player's pad.</summary>
        public static (float left, float right) Vibration(PlayerIndex playerIndex)
        {
            return (left[(int)playerIndex], right[(int)playerIndex]);
        }
    }
}

// Stand-in for XInputDotNetPure, the XInput gamepad library: each pad reports the state last set.
namespace XInputDotNetPure {
	public enum PlayerIndex {One, Two, Three, Four}
	public enum ButtonState {Released, Pressed}
	public struct StickValue {public float X, Y;}
	public struct LeftRight<T> {public T Left, Right;}
	public struct GamePadButtons {public ButtonState LeftShoulder, RightShoulder;}
	public struct GamePadState {public LeftRight<StickValue> ThumbSticks; public GamePadButtons Buttons; public LeftRight<float> Triggers;}
	
	public static class GamePad {
		static GamePadState[] pads = new GamePadState[4];
		/// <summary>
		/// Returns the state last set, all zero before; the real library reads the controller.
		/// </summary>
		public static GamePadState GetState(PlayerIndex playerIndex) {return pads[(int)playerIndex];}
		public static void SetState(PlayerIndex playerIndex, GamePadState state) {pads[(int)playerIndex] = state;}
	}
}

// Stand-in for Unity's engine: enums
namespace UnityEngine
{
	/// <summary>
	/// Only these members exist here, while Unity's enum also has Stationary and Canceled.
	/// </summary>
	public enum TouchPhase { Began = 0, Moved = 1, Ended = 3 }

	public enum KeyCode { Escape = 27 }

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4 }

	public enum DeviceOrientation { LandscapeLeft = 3, LandscapeRight = 4 }

	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { English = 10, German = 15, Spanish = 34 }

	public enum CameraClearFlags { Skybox = 1, Depth = 3 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public enum FullScreenMovieControlMode { Hidden = 3 }

	public enum FullScreenMovieScalingMode { AspectFill = 2 }
}

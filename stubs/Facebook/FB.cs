// Stand-in for the Facebook SDK (Facebook.Unity): Init calls back at once; nobody is logged in.
namespace Facebook.Unity
{
	public delegate void InitDelegate ();

	public delegate void HideUnityDelegate (bool isUnityShown);

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn {
			get { return false; }
		}

		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete ();
		}
	}

	public class AccessToken
	{
		// Nobody is logged in, so there is no token.
		public static AccessToken CurrentAccessToken {
			get { return null; }
		}
	}
}

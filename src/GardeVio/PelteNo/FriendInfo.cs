/*
 * Holds one friend's or ranked player's fields in the DependencyObject store. Each property reads
 * and writes the store under its own name through GET and SET, and passes GET a default value.
 */
namespace GardeVio.PelteNo
{
	/// <summary>A friend or ranked player, filled through Configs.FRIEND (source key to property).</summary>
	public class FriendInfo : obtarix.framework.data.DependencyObject
	{
		public int uid {
			get { return (int)GET("uid", 0); }
			set { SET("uid", value); }
		}

		public string username {
			get { return (string)GET("username", string.Empty); }
			set { SET("username", value); }
		}

		public string nickname {
			get { return (string)GET("nickname", string.Empty); }
			set { SET("nickname", value); }
		}

		/// <summary>
		/// Unlike in Player, golds and level are held as text rather than numbers, with "0" passed
		/// to GET as the default.
		/// </summary>
		public string golds {
			get { return (string)GET("golds", "0"); }
			set { SET("golds", value); }
		}

		public string level {
			get { return (string)GET("level", "0"); }
			set { SET("level", value); }
		}

		public string sex {
			get { return (string)GET("sex", string.Empty); }
			set { SET("sex", value); }
		}

		public int vip {
			get { return (int)GET("vip", 0); }
			set { SET("vip", value); }
		}
	}
}

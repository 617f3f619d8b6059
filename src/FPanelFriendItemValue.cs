public class FPanelFriendItemValue : UnityEngine.MonoBehaviour, BGIRequestResult
{
		public GardeVio.PelteNo.FriendInfo fInfo;
		public FPCardFrInfo _cardFriends;
		private UnityEngine.GameObject _friendInfo;
		
		private UIFilledSprite Profile;
		private UIFilledSprite beasy;
		private UIFilledSprite Sexy;
		public UILabel Label;
		public UILabel ChannalName;

		private FriendType _friendType;
		public UnityEngine.GameObject vipFlag;

		/// <summary>
		/// Text responses and failed requests leave the row unchanged; only the texture callback
		/// acts.
		/// </summary>
		void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
		{
		}

		void BGIRequestResult.requestFail(int requestTag)
		{
		}

		void BGIRequestResult.requestSuccessedTexture(UnityEngine.Texture texure, int requestTag)
		{
				UIFilledSprite profile = base.transform.FindChild("Profile").GetComponent<UIFilledSprite>();
				UITexture texture = NGUITools.AddWidget<UITexture>(base.gameObject);
				texture.transform.parent = profile.transform.parent;
				// With no material, a transparent coloured material is created. Otherwise the
				// existing one is copied, so setting mainTexture does not change a material that
				// other widgets share.
				if ((texture.material == null)) {
						texture.material = new UnityEngine.Material(UnityEngine.Shader.Find("Unlit/Transparent Colored"));
				} else {
						texture.material = new UnityEngine.Material(texture.material);
				}
				texture.material.mainTexture = texure;
				texture.transform.localScale = profile.transform.localScale;
				texture.gameObject.transform.localPosition = profile.transform.localPosition;
				// The texture starts fully transparent and takes the sprite's depth, scale and
				// position. After the Profile sprite is destroyed, TweenAlpha fades the texture to
				// 1 over one second.
				texture.alpha = 0f;
				texture.depth = profile.depth;
				UnityEngine.Object.Destroy(profile.gameObject);
				TweenAlpha.Begin(texture.gameObject, 1f, 1f);
		}
	
		public enum FriendType
		{
				CardFriend,
				MyFriend,
				Player,
				none,
				SearchFriend
		}
		public FriendType friendType {
				get { 
						return _friendType;
				}
				set {
						_friendType = value;
				}
		}

		public UnityEngine.GameObject FriendInfo {
				get {
						return _friendInfo;
				}
				set {
						_friendInfo = value;
				}
		}

		private void Awake()
		{
				Profile = base.transform.FindChild("Profile").GetComponent<UIFilledSprite>();
				beasy = base.transform.FindChild("beasy").GetComponent<UIFilledSprite>();
				Sexy = base.transform.FindChild("Sexy").GetComponent<UIFilledSprite>();
				NGUITools.SetActive(vipFlag, false);
		}

		private void OnClick()
		{
				// The row's data is copied into the detail driver according to friendType. For
				// none or SearchFriend, only the avatar texture and channel name are passed.
				FPMyFriendInfoDr mDr = this._friendInfo.GetComponent<FPMyFriendInfoDr>();
				if (_friendType == FriendType.Player) {
						mDr.friendType = FriendType.Player;
						mDr.friend = fInfo;
				} else if (_friendType == FriendType.CardFriend) {
						mDr.friendType = FriendType.CardFriend;
						mDr.cardFriends = _cardFriends;
				} else if (_friendType == FriendType.MyFriend) {
						mDr.friendType = FriendType.MyFriend;
						mDr.cardFriends = _cardFriends;
				}

				// If a child named Texture with a UITexture exists, its texture is handed over as
				// the profile image.
				UnityEngine.Transform tr = transform.FindChild("Texture");
				if (tr != null) {
						UITexture utex = tr.GetComponent<UITexture>();
						if (utex != null) {
								mDr.profileTexture = utex.material.mainTexture;
						}
				}
				// This is the online-state text that setFriendState wrote.
				mDr.channalName = ChannalName.Text;
		}
	
		private void Start()
		{
		}

		private void Update()
		{
		}

		[UnityEngine.AddComponentMenu("NGUI/UI/Sprite (Basic)")]
		public GardeVio.PelteNo.FriendInfo FInfo {
				get {
						return fInfo;
				}
				set {
						this.fInfo = value;
						// The avatar request is made even when Label is unassigned. Nickname,
						// state and sex icon are filled only when Label exists and fInfo is not
						// null.
						startDownloadHeadImage();
						if (Label != null) {
								if (fInfo == null)
										return;
								Label.text = fInfo.nickname;
								setFriendState();
								// A sex value of "f" selects the girl icon; any other value,
								// including null, selects the boy icon.
								if (fInfo.sex == "f") {
										changeSprite(Sexy, Sexy.atlas, "FPanel_FInfo_girl");
								} else {
										changeSprite(Sexy, Sexy.atlas, "FPanel_FInfo_boy");
								}
						} else {
								return;
						}
				}
		}

		public FPCardFrInfo cardFriends {
				get {
						return _cardFriends;
				}
				set {
						this._cardFriends = value;
						startDownloadHeadImage();
						if (Label != null) {
								if (_cardFriends == null)
										return;
								// CardFriend shows name and MyFriend shows nickname. Any other
								// type leaves the label text unchanged.
								if (_friendType == FriendType.CardFriend) {
										Label.text = _cardFriends.name;
								} else if (_friendType == FriendType.MyFriend) {
										Label.text = _cardFriends.nickname;
								}
								setFriendState();
								if (_cardFriends.sex == "f") {
										changeSprite(Sexy, Sexy.atlas, "FPanel_FInfo_girl");
								} else {
										changeSprite(Sexy, Sexy.atlas, "FPanel_FInfo_boy");
								}
						} else {
								return;
						}
				}
		}

		/// <summary>
		/// MakePixelPerfect resizes the sprite to its native pixel size after the swap.
		/// </summary>
		public void changeSprite(UIFilledSprite spr, UIAtlas atlas, string spriteName)
		{
				spr.atlas = atlas;
				spr.spriteName = spriteName;
				spr.MakePixelPerfect();
		}

		/// <summary>
		/// Download the head image of freinds
		/// </summary>
		private void startDownloadHeadImage()
		{
				// For none or SearchFriend the URL stays empty. For the other three types the VIP
				// flag is shown whenever vip is non-zero.
				string url = string.Empty;
				if (_friendType == FriendType.Player) {
						url = Configs.HttpServerAvatarUrl + fInfo.username;
						if (fInfo.vip != 0) {
								NGUITools.SetActive(vipFlag, true);
						} else {
								NGUITools.SetActive(vipFlag, false);
						}
				} else if (_friendType == FriendType.CardFriend) {
						url = Configs.HttpServerAvatarUrl + _cardFriends.username;
						if (_cardFriends.vip != 0) {
								NGUITools.SetActive(vipFlag, true);
						} else {
								NGUITools.SetActive(vipFlag, false);
						}
				} else if (_friendType == FriendType.MyFriend) {
						url = Configs.HttpServerAvatarUrl + _cardFriends.username;
						if (_cardFriends.vip != 0) {
								NGUITools.SetActive(vipFlag, true);
						} else {
								NGUITools.SetActive(vipFlag, false);
						}
				}

				UnityEngine.Transform profile = base.transform.FindChild("Profile");
				FPBitmap fpb = profile.GetComponent<FPBitmap>();
				// The URL and the Profile child's scale are handed to its FPBitmap.
				fpb.imageUrl = url;
				fpb.MyScale = profile.localScale;
		}

		private void setFriendState()
		{
				// FriendInfo.uid is turned into text by appending an empty string, while the card
				// uid is already a string. int.Parse below throws FormatException on an empty or
				// non-numeric id.
				string friendId = string.Empty;
				if (_friendType == FriendType.Player) {
						friendId = fInfo.uid + string.Empty;
				} else if (_friendType == FriendType.CardFriend) {
						friendId = _cardFriends.uid;
				} else if (_friendType == FriendType.MyFriend) {
						friendId = _cardFriends.uid;
				}
				string beasyStr = string.Empty;
				// If the uid is online and its entry's id matches a room, the table name and the
				// "beasy" sprite are shown. Otherwise the "hall" text and the "free" sprite are
				// shown.
				if (GardeVio.PelteNo.HallInfo.instance.onlineListSort.ContainsKey(int.Parse(friendId))) {
						GardeVio.PelteNo.RoomInfo info = RoomData.FindRoomByID(GardeVio.PelteNo.HallInfo.instance.onlineListSort[int.Parse(friendId)].id + string.Empty);
						if (info != null) {
								beasyStr = info.tableName;
								changeSprite(beasy, beasy.atlas, "beasy");
						} else {
								// Busy, Free, Hall, Leave
								beasyStr = LangPack.getLang("hall");
								changeSprite(beasy, beasy.atlas, "free");
						}
						ChannalName.Text = beasyStr;
				} else {
						// A player who is not online gets the "leave" text, and the state sprite
						// object is destroyed.
						ChannalName.Text = LangPack.getLang("leave");
						Destroy(beasy.gameObject);
				}
		}
}

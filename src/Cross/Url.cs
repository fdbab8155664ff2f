namespace Cross
{
    /// <summary>
    /// Url.
    /// </summary>
    public class Url
    {
        #region 共通.
        /// <summary>
        /// Load ad table.
        /// </summary>
        public const string LoadAdTable = "https://server.example:8080/PuzzliensWeb/rest/ad/loadAdTable";
        /// <summary>
        /// Load main.
        /// </summary>
        public const string LoadMain = "https://server.example:8080/PuzzliensWeb/rest/main/loadMain";
        #endregion

        #region ユーザー情報関連.
        //共通.
        /// <summary>
        /// Constant Register
        /// </summary>
        public const string UserRegister = "https://server.example:8080/PuzzliensWeb/rest/user/register";
        /// <summary>
        /// Constant Login
        /// </summary>
        public const string UserLogin = "https://server.example:8080/PuzzliensWeb/rest/user/login";

        //変更.
        /// <summary>
        /// UpdateUserName
        /// </summary>
        public const string UpdateUserName = "https://server.example:8080/PuzzliensWeb/rest/user/updateUserName";
        /// <summary>
        /// UpdateInt01
        /// </summary>
        public const string UpdateInt01 = "https://server.example:8080/PuzzliensWeb/rest/user/updateInt01";
        /// <summary>
        /// UpdateInt02
        /// </summary>
        public const string UpdateInt02 = "https://server.example:8080/PuzzliensWeb/rest/user/updateInt02";
        /// <summary>
        /// UpdateInt03
        /// </summary>
        public const string UpdateInt03 = "https://server.example:8080/PuzzliensWeb/rest/user/updateInt03";
        /// <summary>
        /// UpdateInt04
        /// </summary>
        public const string UpdateInt04 = "https://server.example:8080/PuzzliensWeb/rest/user/updateInt04";
        /// <summary>
        /// UpdateInt05
        /// </summary>
        public const string UpdateInt05 = "https://server.example:8080/PuzzliensWeb/rest/user/updateInt05";
        /// <summary>
        /// UpdateInt06
        /// </summary>
        public const string UpdateInt06 = "https://server.example:8080/PuzzliensWeb/rest/user/updateInt06";
        /// <summary>
        /// UpdateInt07
        /// </summary>
        public const string UpdateInt07 = "https://server.example:8080/PuzzliensWeb/rest/user/updateInt07";
        /// <summary>
        /// UpdateInt08
        /// </summary>
        public const string UpdateInt08 = "https://server.example:8080/PuzzliensWeb/rest/user/updateInt08";
        /// <summary>
        /// UpdateInt09
        /// </summary>
        public const string UpdateInt09 = "https://server.example:8080/PuzzliensWeb/rest/user/updateInt09";
        /// <summary>
        /// UpdateInt10
        /// </summary>
        public const string UpdateInt10 = "https://server.example:8080/PuzzliensWeb/rest/user/updateInt10";

        //履歴.
        /// <summary>
        /// Insert Common History
        /// </summary>
        public const string InsertCommonHistory = "https://server.example:8080/PuzzliensWeb/rest/history/insertCommonHistory";

        /// <summary>
        /// Add StageProgress
        /// </summary>
        public const string AddStageHistoryPlay = "https://server.example:8080/PuzzliensWeb/rest/history/addStageHistoryPlay";
        /// <summary>
        /// UpdateStageContinue
        /// </summary>
        public const string UpdateStageHistoryContinue = "https://server.example:8080/PuzzliensWeb/rest/history/updateStageHistoryContinue";

        /// <summary>
        /// UpdateUserDaily
        /// </summary>
        public const string UpdateUserDailyHistory = "https://server.example:8080/PuzzliensWeb/rest/history/updateUserDailyHistory";

        #endregion

        #region Facebook関連.
        /// <summary>
        /// Login.
        /// </summary>
        public const string Login = "https://server.example:8080/PuzzliensWeb/rest/facebook/login";
        /// <summary>
        /// Invite.
        /// </summary>
        public const string Invite = "https://server.example:8080/PuzzliensWeb/rest/facebook/invite";
        /// <summary>
        /// Reflect invite reward.
        /// </summary>
        public const string ReflectInviteReward = "https://server.example:8080/PuzzliensWeb/rest/facebook/reflectInviteReward";
        /// <summary>
        /// Load unreflected invite list.
        /// </summary>
        public const string LoadUnreflectedInviteList = "https://server.example:8080/PuzzliensWeb/rest/facebook/loadUnreflectedInviteList";

        /// <summary>
        /// Reflect invite reward of row identifier.
        /// </summary>
        public const string ReflectInviteRewardOfRowId = "https://server.example:8080/PuzzliensWeb/rest/facebook/reflectInviteRewardOfRowId";
        /// <summary>
        /// Register present request.
        /// </summary>
        public const string RegisterPresentRequest = "https://server.example:8080/PuzzliensWeb/rest/facebook/registerPresentRequest";
        /// <summary>
        /// Gets the request present list.
        /// </summary>
        public const string GetRequestPresentList = "https://server.example:8080/PuzzliensWeb/rest/facebook/getRequestPresentList";
        /// <summary>
        /// Admit present request.
        /// </summary>
        public const string AdmitPresentRequest = "https://server.example:8080/PuzzliensWeb/rest/facebook/admitPresentRequest";
        /// <summary>
        /// Gets the admit present list.
        /// </summary>
        public const string GetAdmitPresentList = "https://server.example:8080/PuzzliensWeb/rest/facebook/getAdmitPresentList";
        /// <summary>
        /// Release present.
        /// </summary>
        public const string ReleasePresent = "https://server.example:8080/PuzzliensWeb/rest/facebook/releasePresent";
        /// <summary>
        /// Feed.
        /// </summary>
        public const string Feed = "https://server.example:8080/PuzzliensWeb/rest/facebook/feed";
        #endregion
        
        #region Line関連.
        /// <summary>
        /// Sends the message.
        /// </summary>
        public const string SendMessage = "https://server.example:8080/PuzzliensWeb/rest/line/sendMessage";
        #endregion

        #region ビリング.
        /// <summary>
        /// Reflect purchase.
        /// </summary>
        public const string ReflectPurchase = "http://server.example:8080/PuzzliensWeb/rest/billing/reflectPurchase";
        #endregion
        
		#region Twitter.
		/// <summary>
		/// Tweet.
		/// </summary>
		public const string Tweet = "https://server.example:8080/PuzzliensWeb/rest/twitter/tweet";
		#endregion
        
		#region サーバ.
		/// <summary>
		/// Application.
		/// </summary>
		public const string Application = "PuzzliensWeb";
		/// <summary>
		/// Main.
		/// </summary>
		public const string Main = "https://server.example:8080/"+Application+"/rest";
		#endregion
    }
}

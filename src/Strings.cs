/// <summary>
/// Each constant's value is the lookup key for localised text, so the value must match the key in
/// the translation data and not the constant's name alone. Renaming a constant is fine, but
/// changing a value breaks the lookup.
/// </summary>
public class Strings
{
   public const string T_ADS_CONTINUE = "T_ADS_CONTINUE";             //  in english: Continue
    
	public const string T_APPNAME = "T_APPNAME";

    public const string T_CONTROLS_BACK   = "T_CONTROLS_BACK";           // in english: BACK
    public const string T_CONTROLS_CANCEL = "T_CONTROLS_CANCEL";         // in english: CANCEL
    public const string T_CONTROLS_CONFIRM =  "T_CONTROLS_CONFIRM";      // in english: CONFIRM
    public const string T_CONTROLS_CONTINUE  = "T_CONTROLS_CONTINUE";    // in english: CONTINUE
    public const string T_CONTROLS_MENU = "T_CONTROLS_MENU";             // in english: MENU
    /// <summary>
    /// The value has a trailing space that the constant name lacks, so any lookup must use this
    /// exact string with the space included.
    /// </summary>
    public const string T_CONTROLS_MOVE = "T_CONTROLS_MOVE ";            // in english: MOVE 
    public const string T_CONTROLS_PAUSE = "T_CONTROLS_PAUSE";           // in english: PAUSE
    public const string T_CONTROLS_QUIT = "T_CONTROLS_QUIT";             // in english: QUIT
    public const string T_CONTROLS_SELECT = "T_CONTROLS_SELECT";         // in english: SELECT
    public const string T_CONTROLS_START =   "T_CONTROLS_START";         // in english: START
    public const string T_CONTROLS_ZOOM = "T_CONTROLS_ZOOM";             // in english: ZOOM

    public const string T_CROSS_PROMO_HEADER = "T_CROSS_PROMO_HEADER";   // in english: Discover more!
    public const string T_CROSS_PROMO_LATER = "T_CROSS_PROMO_LATER";     // in english: Later
    public const string T_CROSS_PROMO_TEXT = "T_CROSS_PROMO_TEXT";       // in english: Do you want to know more about this game?
    public const string T_CROSS_PROMO_YES = "T_CROSS_PROMO_YES";         // in english: Yes
    public const string T_FACEBOOK_LIKE_HEADER = "T_FACEBOOK_LIKE_HEADER";//in english: Facebook Like
    public const string T_FACEBOOK_LIKE_LATER = "T_FACEBOOK_LIKE_LATER";//in english: Later
    public const string T_FACEBOOK_LIKE_SHORT = "T_FACEBOOK_LIKE_SHORT"; //in english: Did you already Like us on Facebook?
    /// <summary>
    /// Several keys share the same English text (Later, Continue, Yes). They stay separate so each
    /// dialog can be translated on its own.
    /// </summary>
    public const string T_FACEBOOK_LIKE_TEXT = "T_FACEBOOK_LIKE_TEXT"; //in english: Did you already 'Like' us on Facebook? Its simple, all you have to do is to click on 'Like'! In return, you get one free advertisement: click on the button below and get all your consecutive free ads!
    public const string T_FACEBOOK_LIKE_YES = "T_FACEBOOK_LIKE_YES";//in english: Yes!
    public const string T_FORCED_ADS_CONTINUE = "T_FORCED_ADS_CONTINUE"; //in english: Continue
    public const string T_FORCED_ADS_FREE = "T_FORCED_ADS_FREE"; // in english: Remove ads
    public const string T_FORCED_ADS_HEADER = "T_FORCED_ADS_HEADER";//in english: Advertisements
    public const string T_FORCED_ADS_PAY = "T_FORCED_ADS_PAY";//in english: Pay to remove
    public const string T_FORCED_ADS_TEXT = "T_FORCED_ADS_TEXT"; // in english: The game is free, but occasionally we need to show advertisements to finance our games!
    public const string T_GAMECENTER_ERROR_AUTHENTICATING = "T_GAMECENTER_ERROR_AUTHENTICATING";
    public const string T_GAMECENTER_ERROR_CANCELLED = "T_GAMECENTER_ERROR_CANCELLED";
    public const string T_GAMECENTER_ERROR_CHALLENGE_INVALID = "T_GAMECENTER_ERROR_CHALLENGE_INVALID";
    public const string T_GAMECENTER_ERROR_GENERIC = "T_GAMECENTER_ERROR_GENERIC";
    public const string T_GAMECENTER_ERROR_NOT_AUTHENTICATED = "T_GAMECENTER_ERROR_NOT_AUTHENTICATED";
    public const string T_GAMECENTER_ERROR_UNEXPECTED_CONNECTION = "T_GAMECENTER_ERROR_UNEXPECTED_CONNECTION";
    public const string T_GAMECENTER_OK = "T_GAMECENTER_OK";
    public const string T_GAMECENTER_TITLE = "T_GAMECENTER_TITLE";
    public const string T_GOOGLE_ANALYTICS_NO = "T_GOOGLE_ANALYTICS_NO";// in english: No thanks
    public const string T_GOOGLE_ANALYTICS_TEXT = "T_GOOGLE_ANALYTICS_TEXT";// in english: If you agree, when you play our games anonymous usage data is sent to our servers to help us improve our games. When aggregated this data can help us to enhance the experience of all players.
    public const string T_GOOGLE_ANALYTICS_TEXT_SHORT = "T_GOOGLE_ANALYTICS_TEXT_SHORT";// in english: If you agree, when you play our games anonymous usage data is sent to our servers to help us improve our games.
    public const string T_GOOGLE_ANALYTICS_TITLE = "T_GOOGLE_ANALYTICS_TITLE";// in english: Help us to improve our games
    public const string T_GOOGLE_ANALYTICS_YES = "T_GOOGLE_ANALYTICS_YES";// in english: Yes
    public const string T_GOOGLE_GUEST = "T_GOOGLE_GUEST";
    public const string T_GOOGLE_LOGIN = "T_GOOGLE_LOGIN";
    public const string T_GOOGLE_LOGIN_TEXT = "T_GOOGLE_LOGIN_TEXT";
    public const string T_GOOGLE_LOGIN_TITLE = "T_GOOGLE_LOGIN_TITLE";
    public const string T_GOOGLE_LOGOUT = "T_GOOGLE_LOGOUT";
    public const string T_INAPP_BUY = "T_INAPP_BUY";// in english: Pay
    public const string T_INAPP_BUY_SHORT  = "T_INAPP_BUY_SHORT";// in english: Pay
    public const string T_INAPP_GET_IT = "T_INAPP_GET_IT";
    public const string T_INAPP_PURCHASES_FINISHED = "T_INAPP_PURCHASES_FINISHED";// in english: You have purchased all possible items. Enjoy!
    public const string T_INAPP_PURCHASE_POPUP = "T_INAPP_PURCHASE_POPUP";// in english: Do you really want to buy this? It will cost you
    public const string T_INAPP_THANKS = "T_INAPP_THANKS";// in english: Thank you for buying! You may close this shop now.
    public const string T_INFO = "T_INFO";
    public const string T_INFO_COPYRIGHT = "T_INFO_COPYRIGHT";
    public const string T_INFO_DISCLAIMER_FLURRY = "T_INFO_DISCLAIMER_FLURRY";
    public const string T_INFO_DISCLAIMER_GOOGLE = "T_INFO_DISCLAIMER_GOOGLE";
    public const string T_INFO_DISCLAIMER_KIIP = "T_INFO_DISCLAIMER_KIIP";
    public const string T_INFO_DISCLAIMER_SPONSORPAY = "T_INFO_DISCLAIMER_SPONSORPAY";
    public const string T_INFO_DISCLAIMER_SUPERSONIC = "T_INFO_DISCLAIMER_SUPERSONIC";
    public const string T_INFO_FONT_GARUDA = "T_INFO_FONT_GARUDA";
    public const string T_INFO_FONT_TITAN_ONE = "T_INFO_FONT_TITAN_ONE";
    public const string T_INFO_HEADER = "T_INFO_HEADER";
    public const string T_INFO_OK = "T_INFO_OK";
    public const string T_INFO_PRIVACY_POLICY = "T_INFO_PRIVACY_POLICY";
    public const string T_INFO_SUPPORT_EMAIL = "T_INFO_SUPPORT_EMAIL";
    public const string T_INFO_VENDOR = "T_INFO_VENDOR";
    /// <summary>
    /// The key is spelled INNAPP, unlike the other INAPP keys. Code and translation data must use
    /// this exact spelling.
    /// </summary>
    public const string T_INNAPP_REMOVE_ADS = "T_INNAPP_REMOVE_ADS";// in english: Remove ads
    public const string T_INTERSTITIAL_COUNTDOWN = "T_INTERSTITIAL_COUNTDOWN";// in english: Ad closes in
    public const string T_MORE_GAMES = "T_MORE_GAMES";// in english: More games
    public const string T_MORE_GAMES_ASCII = "T_MORE_GAMES_ASCII";
    public const string T_NO_ADS_AVAILABLE = "T_NO_ADS_AVAILABLE";
    public const string T_NO_SHOTS_LEFT_BLOCKER = "T_NO_SHOTS_LEFT_BLOCKER";
    public const string T_PLEASE_WAIT_TEXT = "T_PLEASE_WAIT_TEXT";
    public const string T_RATEME = "T_RATEME";
    public const string T_RATING_HEADER = "T_RATING_HEADER";//in english: Please rate!
    public const string T_RATING_LATER = "T_RATING_LATER";//in english: Later
    public const string T_RATING_LATER_OLD = "T_RATING_LATER_OLD"; //in english: Later
    public const string T_RATING_TEXT = "T_RATING_TEXT";//in english: Do you like our game? Please leave a review!
    public const string T_RATING_YES = "T_RATING_YES";//in english: Yes                                  
    public const string T_REMOVE_ADS_FREE = "T_REMOVE_ADS_FREE";
    public const string T_REMOVE_ADS_HEADER = "T_REMOVE_ADS_HEADER";
    public const string T_REMOVE_ADS_NO = "T_REMOVE_ADS_NO";
    public const string T_REMOVE_ADS_NO_ANDROID = "T_REMOVE_ADS_NO_ANDROID";
    public const string T_REMOVE_ADS_PAY = "T_REMOVE_ADS_PAY";
    public const string T_REMOVE_ADS_PAY_ANDROID = "T_REMOVE_ADS_PAY_ANDROID";
    public const string T_REMOVE_ADS_TEXT = "T_REMOVE_ADS_TEXT";
    /// <summary>
    /// The key name and its English text differ. Go by the value found in the translation data, not
    /// by the constant's name.
    /// </summary>
    public const string T_RESTORE_TRANSACTIONS = "T_RESTORE_TRANSACTIONS";// in english: No ads
    public const string T_RESTORE_TRANSACTIONS_BIG = "T_RESTORE_TRANSACTIONS_BIG";// in english: Restore transactions
    public const string T_REWARD =  "T_REWARD";    
    public const string T_SHOP_TEASER_1 = "T_SHOP_TEASER_1";// in english: SALE NOW!
    public const string T_SHOP_TEASER_2 = "T_SHOP_TEASER_2";// in english: Win money every new unlock!
    public const string T_TUTORIAL_1FINGER = "T_TUTORIAL_1FINGER";
    public const string T_TUTORIAL_2FINGERS = "T_TUTORIAL_2FINGERS";
    public const string T_TUTORIAL_MOVEOBJECTS = "T_TUTORIAL_MOVEOBJECTS";
    public const string T_TUTORIAL_ZOOMANDROTATE = "T_TUTORIAL_ZOOMANDROTATE";
    public const string T_VIDEO_TEXT = "T_VIDEO_TEXT";// in english: Do you want to watch a video to earn more money?
   	/// <summary>
   	/// Text keys are grouped by dialog prefix, which callers rely on to find related strings.
   	/// </summary>
   	public const string T_VIDEO_TEXT_2 = "T_VIDEO_TEXT_2";// in english: The video tells you the full story of this game.
    public const string T_WATCH_AD = "T_WATCH_AD";   
}

namespace _4Numbers
{
	// Les identifiants des ressources, comme aapt les donne
	public partial class Resource
	{
		public partial class Animation
		{
			public const int fondu_gagne_appear = 0x7f040000;
			public const int fondu_gagne_disappear = 0x7f040001;
			public const int fondu_perdu = 0x7f040002;
		}
		public partial class Drawable
		{
			public const int icon = 0x7f020000;
		}
		public partial class Id
		{
			public const int adView = 0x7f070000;
			public const int buttonContact = 0x7f070001;
			public const int buttonContinuer = 0x7f070002;
			public const int buttonDiams15 = 0x7f070003;
			public const int buttonDiams30 = 0x7f070004;
			public const int buttonDiams50 = 0x7f070005;
			public const int buttonHelp = 0x7f070006;
			public const int buttonJouer = 0x7f070007;
			public const int buttonNo = 0x7f070008;
			public const int buttonOK = 0x7f070009;
			public const int buttonReview = 0x7f07000a;
			public const int buttonYes = 0x7f07000b;
			public const int diamsZone = 0x7f07000c;
			public const int div = 0x7f07000d;
			public const int flecheB = 0x7f07000e;
			public const int flecheD = 0x7f07000f;
			public const int flecheG = 0x7f070010;
			public const int fois = 0x7f070011;
			public const int gagneLayout = 0x7f070012;
			public const int moins = 0x7f070013;
			public const int nbA = 0x7f070014;
			public const int nbB = 0x7f070015;
			public const int nbC = 0x7f070016;
			public const int nbD = 0x7f070017;
			public const int nbResult = 0x7f070018;
			public const int plus = 0x7f070019;
			public const int textDiams = 0x7f07001a;
			public const int textGagne = 0x7f07001b;
			public const int textGagnePerdu = 0x7f07001c;
			public const int textMessage = 0x7f07001d;
			public const int textTitle = 0x7f07001e;
		}
		public partial class Layout
		{
			public const int MainScreen = 0x7f030000;
			public const int ScoreLayout = 0x7f030001;
			public const int gameLayout = 0x7f030002;
			public const int popUpLayout = 0x7f030003;
			public const int popUpLayoutDemande = 0x7f030004;
			public const int popUpLayoutFinDuJeu = 0x7f030005;
		}
		public partial class Raw
		{
			public const int letgo = 0x7f050000;
			public const int sound_play = 0x7f050001;
			public const int sound_tap = 0x7f050002;
			public const int tap_01 = 0x7f050003;
			public const int tap_07_b = 0x7f050004;
		}
		public partial class String
		{
			public const int AD_UNIT_INTERSTITIAL_ID = 0x7f060000;
			public const int AD_UNIT_INTERSTITIAL_VIDEO_ID = 0x7f060001;
			public const int aime_message = 0x7f060002;
			public const int aime_non = 0x7f060003;
			public const int aime_oui = 0x7f060004;
			public const int aime_titre = 0x7f060005;
			public const int answerNoAvis = 0x7f060006;
			public const int answerYesAvis = 0x7f060007;
			public const int error_noPlayStore = 0x7f060008;
			public const int lose_text = 0x7f060009;
			public const int messageDislike = 0x7f06000a;
			public const int messageLike = 0x7f06000b;
			public const int noPlayStore = 0x7f06000c;
			public const int not_enough_diams = 0x7f06000d;
			public const int rewarded = 0x7f06000e;
			public const int sinaime_message = 0x7f06000f;
			public const int sinaime_titre = 0x7f060010;
			public const int titleDislike = 0x7f060011;
			public const int titleLike = 0x7f060012;
		}
	}
}

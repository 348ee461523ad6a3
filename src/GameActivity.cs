/*
 * Runs one screen of a number puzzle: four numbers must be joined by three operators to reach a
 * target. Operator taps fill three slots in order. Once all three are set, the result is computed
 * left to right and compared with the target, which either raises a win pop-up or shows a lose
 * message. The level id and the diamond count live in shared preferences under "playerLevel" and
 * "playerDiams" and are rewritten on every change. Diamonds buy hints or level skips in a help
 * dialog. A banner, an interstitial shown after every fifth level and a rewarded video that grants
 * diamonds are each reloaded after use.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Media;
using _4Numbers.Shared;
using System;

namespace _4Numbers
{
	/// <summary>
	/// Portrait-only and not the launcher, so another activity must start this one.
	/// </summary>
	[Activity(Label = "4 Numbers", MainLauncher = false, Icon = "@drawable/icon", ScreenOrientation = ScreenOrientation.Portrait)]
	public class GameActivity : Activity
	{
		/************************ DATA MEMBERS - UI *******************************/

		private TextView nbA;
		private TextView nbB;
		private TextView nbC;
		private TextView nbD;
		private TextView nbResult;
		private TextView textTitle;
		private TextView textGagnePerdu;
		private TextView textDiams;
		private Button buttonPlus;
		private Button buttonMoins;
		private Button buttonFois;
		private Button buttonDiv;
		private ImageButton buttonHelp;
		private Button buttonFlecheD;
		private Button buttonFlecheB;
		private Button buttonFlecheG;

		private Animation fonduGagneAppear;
		private Animation fonduGagneDisappear;
		private Animation fonduPerdu;

		private LinearLayout popUpGagne;
		private LinearLayout diamsZone;
		private TextView textGagne;
		private Button buttonContinuer;

		/************************ DATA MEMBERS - LOGIQUE ***************************/

		private int idLevelEnCours;
		/// <summary>
		/// In-memory diamond count; AjouterDiams keeps it, the label and "playerDiams" in step, so
		/// change it only through that method.
		/// </summary>
		private int nombreDiams;
		private Level levelEnCours;
		private Typeface fontShowG;
		private Typeface fontITC;
		private Typeface fontBelle;
		private InterstitialAd adInterstitial;
		private InterstitialAd adRewardedInterstitial;
		private ISharedPreferences preferences;
		/// <summary>
		/// A new editor is taken with Edit() before each write, so this field only holds whichever
		/// editor was used last.
		/// </summary>
		private ISharedPreferencesEditor preferencesEditor;
		private MediaPlayer soundTap;
		private MediaPlayer soundTapRevert;
		private MediaPlayer soundWin;

		/**************************************************************************/

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.gameLayout);

			nbA = FindViewById< TextView >(Resource.Id.nbA);
			nbB = FindViewById< TextView >(Resource.Id.nbB);
			nbC = FindViewById< TextView >(Resource.Id.nbC);
			nbD = FindViewById< TextView >(Resource.Id.nbD);
			nbResult = FindViewById< TextView >(Resource.Id.nbResult);
			textTitle = FindViewById< TextView >(Resource.Id.textTitle);
			textDiams = FindViewById< TextView >(Resource.Id.textDiams);
			textGagnePerdu = FindViewById< TextView >(Resource.Id.textGagnePerdu);
			// Stays hidden until a wrong answer is checked.
			textGagnePerdu.Visibility = ViewStates.Invisible;
			popUpGagne = FindViewById< LinearLayout >(Resource.Id.gagneLayout);
			textGagne = FindViewById< TextView >(Resource.Id.textGagne);
			buttonContinuer = FindViewById< Button >(Resource.Id.buttonContinuer);
			// Continue only starts the fade-out; moving to the next level happens when that
			// animation ends.
			buttonContinuer.Click += ButtonContinuer_Click;
			diamsZone = FindViewById< LinearLayout >(Resource.Id.diamsZone);

			buttonFlecheD = FindViewById< Button >(Resource.Id.flecheD);
			buttonFlecheB = FindViewById< Button >(Resource.Id.flecheB);
			buttonFlecheG = FindViewById< Button >(Resource.Id.flecheG);

			buttonPlus = FindViewById< Button >(Resource.Id.plus);
			buttonMoins = FindViewById< Button >(Resource.Id.moins);
			buttonFois = FindViewById< Button >(Resource.Id.fois);
			buttonDiv = FindViewById< Button >(Resource.Id.div);
			buttonHelp = FindViewById< ImageButton >(Resource.Id.buttonHelp);

			buttonPlus.Click += ButtonSymbole_Click;
			buttonMoins.Click += ButtonSymbole_Click;
			buttonFois.Click += ButtonSymbole_Click;
			buttonDiv.Click += ButtonSymbole_Click;
			buttonHelp.Click += ButtonHelp_Click;
			buttonFlecheD.Click += ButtonFleche_Click;
			buttonFlecheB.Click += ButtonFleche_Click;
			buttonFlecheG.Click += ButtonFleche_Click;
			// Tapping the diamond counter opens the same help dialog as the help button.
			diamsZone.Click += ButtonHelp_Click;

			fonduGagneDisappear = AnimationUtils.LoadAnimation (this, Resource.Animation.fondu_gagne_disappear);
			// This handler is where a won level is saved and the next one loaded, so the fade-out
			// must run to its end for progress to happen.
			fonduGagneDisappear.AnimationEnd += FonduGagneDisappear_AnimationEnd;
			fonduGagneAppear = AnimationUtils.LoadAnimation (this, Resource.Animation.fondu_gagne_appear);
			fonduPerdu = AnimationUtils.LoadAnimation (this, Resource.Animation.fondu_perdu);

			fontShowG=Typeface.CreateFromAsset(Assets, "fonts/SHOWG.TTF");
			fontITC=Typeface.CreateFromAsset(Assets, "fonts/ITCKRIST.TTF");
			fontBelle=Typeface.CreateFromAsset(Assets, "fonts/BeauFont.otf");

			nbA.SetTypeface (fontITC, TypefaceStyle.Normal);
			nbB.SetTypeface (fontITC, TypefaceStyle.Normal);
			nbC.SetTypeface (fontITC, TypefaceStyle.Normal);
			nbD.SetTypeface (fontITC, TypefaceStyle.Normal);
			nbResult.SetTypeface (fontITC, TypefaceStyle.Normal);
			textTitle.SetTypeface (fontITC, TypefaceStyle.Normal);
			textGagnePerdu.SetTypeface (fontITC, TypefaceStyle.Normal);
			textDiams.SetTypeface (fontITC, TypefaceStyle.Normal);
			textGagne.SetTypeface (fontITC, TypefaceStyle.Normal);
			buttonContinuer.SetTypeface (fontITC, TypefaceStyle.Normal);
			buttonPlus.SetTypeface (fontITC, TypefaceStyle.Bold);
			buttonMoins.SetTypeface (fontITC, TypefaceStyle.Bold);
			buttonFois.SetTypeface (fontITC, TypefaceStyle.Bold);
			buttonDiv.SetTypeface (fontITC, TypefaceStyle.Bold);
			buttonFlecheD.SetTypeface (fontITC, TypefaceStyle.Bold);
			buttonFlecheB.SetTypeface (fontITC, TypefaceStyle.Bold);
			buttonFlecheG.SetTypeface (fontITC, TypefaceStyle.Bold);

			// Players are created once and reused on every tap; OnDestroy releases them.
			soundTap = MediaPlayer.Create (this, Resource.Raw.tap_01);
			soundTapRevert = MediaPlayer.Create (this, Resource.Raw.tap_07_b);
			soundWin = MediaPlayer.Create (this, Resource.Raw.letgo);

			preferences = PreferenceManager.GetDefaultSharedPreferences (this);
			// A first run starts at level 1 with 0 diamonds.
			idLevelEnCours = preferences.GetInt ("playerLevel", 1);
			nombreDiams = preferences.GetInt ("playerDiams", 0);
			textDiams.Text = nombreDiams.ToString ();

			// Must run after the views are found and idLevelEnCours is read, because it writes
			// into the number views and clears the slot buttons.
			ChargerNiveauEnCours ();

			// ADS

			AdView adView;
			AdRequest adRequest;
			adView = FindViewById<AdView>(Resource.Id.adView);
			adRequest = new AdRequest.Builder().Build();
			adView.LoadAd(adRequest);

			adInterstitial = new InterstitialAd (this);
			adInterstitial.AdUnitId = Resources.GetString (Resource.String.AD_UNIT_INTERSTITIAL_ID);
			// The listener's AdClosed event triggers a reload, so an ad can be ready for the next
			// fifth level.
			MyAdListener listener = new MyAdListener ();
			listener.AdClosed += AdListener_AdClosed;
			adInterstitial.AdListener = listener;
			ChargerInterstitiel (adInterstitial);

			adRewardedInterstitial = new InterstitialAd (this);
			adRewardedInterstitial.AdUnitId = Resources.GetString (Resource.String.AD_UNIT_INTERSTITIAL_VIDEO_ID);
			// Rewarded grants the diamonds; Closed reloads the ad. The loaded and failed handlers
			// do nothing.
			adRewardedInterstitial.Rewarded += AdRewardedInterstitial_Rewarded;
			adRewardedInterstitial.RewardedVideoAdLoaded += AdRewardedInterstitial_RewardedVideoAdLoaded;
			adRewardedInterstitial.RewardedVideoAdFailedToLoad += AdRewardedInterstitial_RewardedVideoAdFailedToLoad;
			adRewardedInterstitial.RewardedVideoAdClosed += AdRewardedInterstitial_RewardedVideoAdClosed;
			// Loading starts here so the help dialog can offer the video as soon as one is ready.
			ChargerInterstitiel (adRewardedInterstitial);
		}

		/******************** UI EVENT LISTENERS *********************************/

		private void ButtonFleche_Click (object sender, EventArgs e)
		{
			// Tapping a filled slot clears it. The next operator tap refills the first empty slot,
			// checked in order D, B, G.
			soundTapRevert.Start ();
			(sender as Button).Text = string.Empty;
		}

		private void ButtonSymbole_Click (object sender, EventArgs e)
		{
			soundTap.Start ();

			Button buttonSymbol = sender as Button;

			// Fills the first empty slot in the order D, B, G. Example: D="+", B empty, G set
			// gives a tap that writes into B. If all three are already full, nothing changes, but
			// the result is still checked again below.
			if (!string.IsNullOrEmpty (buttonFlecheD.Text)) {
				if (!string.IsNullOrEmpty (buttonFlecheB.Text)) {
					if (string.IsNullOrEmpty (buttonFlecheG.Text)) {
						buttonFlecheG.Text = buttonSymbol.Text;
					}
				} else {
					buttonFlecheB.Text = buttonSymbol.Text;
				}
			} else {
				buttonFlecheD.Text = buttonSymbol.Text;
			}

			/* VERIFIER SI RESULTAT JUSTE */

			VerifierResultat ();
		}

		private void ButtonHelp_Click (object sender, EventArgs e)
		{
			soundTap.Start ();

			// A fresh dialog is built on each tap, and the handlers below are closures over this
			// dialog and its view.
			var customView = LayoutInflater.Inflate (Resource.Layout.popUpLayout, null);
			var dialog = new AlertDialog.Builder (this).Create ();

			dialog.SetView (customView, 0, 0, 0, 0);
			dialog.SetCanceledOnTouchOutside (true);

			TextView popUpTextTitle = customView.FindViewById<TextView> (Resource.Id.textTitle);
			TextView popUpTextMessage = customView.FindViewById<TextView> (Resource.Id.textMessage);
			TextView popUpTextVideo = customView.FindViewById<TextView> (Resource.Id.buttonReview);
			// The ids map to roles as follows: buttonDiams15 closes the dialog, buttonDiams30 buys
			// one operator, and buttonDiams50 skips the level.
			Button popUpButtonFermer = customView.FindViewById<Button> (Resource.Id.buttonDiams15);
			Button popUpButtonUneFleche = customView.FindViewById<Button> (Resource.Id.buttonDiams30);
			Button popUpButtonSauterNiveau = customView.FindViewById<Button> (Resource.Id.buttonDiams50);

			popUpTextTitle.SetTypeface (fontITC, TypefaceStyle.Normal);
			popUpTextMessage.SetTypeface (fontITC, TypefaceStyle.Normal);
			popUpTextVideo.SetTypeface (fontITC, TypefaceStyle.Normal);
			popUpButtonFermer.SetTypeface (fontITC, TypefaceStyle.Bold);
			popUpButtonUneFleche.SetTypeface (fontITC, TypefaceStyle.Bold);
			popUpButtonSauterNiveau.SetTypeface (fontITC, TypefaceStyle.Bold);

			/************ BUTTON ACTIONS ***************/

			popUpButtonFermer.Click += delegate {
				soundTap.Start ();
				dialog.Dismiss ();
			};
			popUpButtonUneFleche.Click += delegate {
				soundTap.Start ();
				// The one-operator hint costs 15 diamonds; with 20 diamonds the player is left
				// with 5. Only element 0 of the solution goes into slot D, and the other slots are
				// cleared so the player completes them.
				if (nombreDiams >= 15) {

					// ACHAT DE LA SOLUTION UNE FLECHES
					AjouterDiams (-15);
					string[] lasolution = Manager.SolveLevel(levelEnCours);
					buttonFlecheD.Text =lasolution[0];
					buttonFlecheB.Text = string.Empty;
					buttonFlecheG.Text = string.Empty;
				} else {
					Toast.MakeText (this, Resources.GetString (Resource.String.not_enough_diams), ToastLength.Short).Show ();
				}
				dialog.Dismiss ();
			};
			popUpButtonSauterNiveau.Click += delegate {
				// A skip costs 30 diamonds. The level id is incremented and saved before the
				// reload, and unlike a normal win no 2-diamond bonus is added.
				soundWin.Start ();
				if (nombreDiams >= 30) {

					// ACHAT DE LA SOLUTION
					AjouterDiams (-30);
					idLevelEnCours+=1;
					preferencesEditor = preferences.Edit ();
					preferencesEditor.PutInt ("playerLevel", idLevelEnCours);
					preferencesEditor.Apply ();
					ChargerNiveauEnCours ();
				} else {
					Toast.MakeText (this, Resources.GetString (Resource.String.not_enough_diams), ToastLength.Short).Show ();
				}
				dialog.Dismiss ();
			};
			// The video link is wired only if an ad is already loaded when the dialog opens. The
			// inner check runs again at tap time; if no ad is loaded, the row is hidden.
			if (adRewardedInterstitial.IsLoaded) {
				popUpTextVideo.Click += delegate {
				if (adRewardedInterstitial.IsLoaded) {
					adRewardedInterstitial.Show ();
				}

				};
			}
			else {
				popUpTextVideo.Visibility = ViewStates.Gone;
			}
			dialog.Show ();
		}

		private void ButtonContinuer_Click (object sender, EventArgs e)
		{
			// The pop-up is hidden and the level advanced in FonduGagneDisappear_AnimationEnd once
			// this fade finishes.
			popUpGagne.StartAnimation (fonduGagneDisappear);
		}

		private void FonduGagneDisappear_AnimationEnd (object sender, Animation.AnimationEndEventArgs e)
		{
			// Set to Gone after the fade so the pop-up stops covering the board.
			popUpGagne.Visibility = ViewStates.Gone;

			if (Manager.lesLevels != null) {
				// Advances only while the current id is within the level count; past that,
				// Continue just hides the pop-up.
				if (Manager.lesLevels.Count >= idLevelEnCours) {

					/***** AFFICHER PUB *****/

					if (idLevelEnCours % 5 == 0) {
						OuvrirInterstitiel ();
					}
					
					idLevelEnCours += 1;

					// Sauvegarder l'ID du niveau
					AjouterDiams(2);
					preferencesEditor = preferences.Edit ();
					preferencesEditor.PutInt ("playerLevel", idLevelEnCours);
					preferencesEditor.Apply ();

					ChargerNiveauEnCours ();

					// DEMANDER AVIS?
					bool dejaDemande = preferences.GetBoolean("answeredNo",false);					
					bool dejaDemandeLike = preferences.GetBoolean ("alreadyComment", false);

					if (!dejaDemande) {
						if (!dejaDemandeLike) {
							if (idLevelEnCours == 12 || idLevelEnCours == 19 || idLevelEnCours == 33) {
								DemanderAvis ();
							}
						}
					}
				}
			}
		}

		/******************** PUBLICITE *********************************/

		private void AdListener_AdClosed ()
		{
			// Each load serves one showing, so a new request follows every close.
			ChargerInterstitiel (adInterstitial);
		}

		private void AdRewardedInterstitial_RewardedVideoAdFailedToLoad (object sender, RewardedVideoAdFailedToLoadEventArgs e)
		{
			
		}

		private void AdRewardedInterstitial_RewardedVideoAdLoaded (object sender, EventArgs e)
		{
			
		}

		private void AdRewardedInterstitial_Rewarded (object sender, RewardedEventArgs e)
		{
			// Every reward event adds 30 diamonds; the same 30 is formatted into the toast text.
			AjouterDiams (30);
			Toast.MakeText (this, string.Format(Resources.GetString (Resource.String.rewarded), 30), ToastLength.Short).Show ();
			// Reloading after both reward and close lets the next help dialog offer a video again.
			ChargerInterstitiel (adRewardedInterstitial);
		}

		private void AdRewardedInterstitial_RewardedVideoAdClosed (object sender, EventArgs e)
		{
			ChargerInterstitiel (adRewardedInterstitial);
		}

		/******************** LOGIQUE - NIVEAU EN COURS **********************************/

		private void ChargerNiveauEnCours ()
		{
			// When the id exceeds the count, the last level is loaded and the end-of-game dialog
			// opens. Example: 100 levels and id 101 load level 100, then FinDuJeu runs.
			if (Manager.lesLevels != null && Manager.lesLevels.Count >= idLevelEnCours) {
				ChargerNiveau (idLevelEnCours); 
			} else {
				ChargerNiveau (Manager.lesLevels.Count); //Charger le dernier

				FinDuJeu ();
			}
		}

		private void ChargerNiveau (int id)
		{
			if (Manager.lesLevels != null) {
				if (Manager.lesLevels.Count >= id) { 
					// The id itself is used as the indexer key.
					levelEnCours = Manager.lesLevels [id];

					nbA.Text = levelEnCours.Nb1.ToString ();
					nbB.Text = levelEnCours.Nb2.ToString ();
					nbC.Text = levelEnCours.Nb3.ToString ();
					nbD.Text = levelEnCours.Nb4.ToString ();
					nbResult.Text = levelEnCours.Result.ToString ();		

					// Slots are cleared so VerifierResultat waits for three new operators.
					buttonFlecheD.Text = string.Empty;
					buttonFlecheB.Text = string.Empty;
					buttonFlecheG.Text = string.Empty;
					textGagnePerdu.Visibility = ViewStates.Invisible;
					textTitle.Text = id.ToString();
				}
			}
		}

		/// <summary>
		/// Runs only when all three slots are filled, and nests the calls with no operator
		/// precedence: for numbers 3,4,2,5 and slots "+","×","−" it computes
		/// Calc(Calc(Calc(3,"+",4),"×",2),"−",5), then compares the result with Result.
		/// </summary>
		private void VerifierResultat()
		{
			// verifier si les 3 fleches sont changées 
			if (!string.IsNullOrEmpty (buttonFlecheD.Text) 
				&& !string.IsNullOrEmpty (buttonFlecheB.Text) 
				&& !string.IsNullOrEmpty (buttonFlecheG.Text)) {

				// calcul du resultat
				int res = 
					Manager.CalculerLeResultatPour (
						Manager.CalculerLeResultatPour (
							Manager.CalculerLeResultatPour (levelEnCours.Nb1, buttonFlecheD.Text, levelEnCours.Nb2), 
							buttonFlecheB.Text, 
							levelEnCours.Nb3), 
						buttonFlecheG.Text, 
						levelEnCours.Nb4);

				// verifier resultat
				if (res == levelEnCours.Result) {
					//GAGNE
					Gagne ();
				} else {
					//PERDU
					Perdu ();
				}
			}
		}

		/// <summary>
		/// A win only shows the pop-up; saving and advancing wait for Continue and the fade-out.
		/// </summary>
		private void Gagne()
		{
			soundWin.Start ();
			// Hides any lose message left from an earlier attempt at this level.
			textGagnePerdu.Visibility = ViewStates.Invisible;
			popUpGagne.Visibility = ViewStates.Visible;
			popUpGagne.StartAnimation (fonduGagneAppear);
		}

		private void Perdu()
		{
			// A loss leaves the slots filled; the player clears one by tapping it, and the next
			// operator tap checks again.
			textGagnePerdu.Text = Resources.GetString (Resource.String.lose_text);
			textGagnePerdu.Visibility = ViewStates.Visible;
			textGagnePerdu.StartAnimation (fonduPerdu);
		}

		/**************************************************************/

		private void AjouterDiams(int nbDiams)
		{
			// Negative amounts spend diamonds. The purchase paths check the balance first.
			nombreDiams += nbDiams;
			textDiams.Text = nombreDiams.ToString ();

			preferencesEditor = preferences.Edit ();
			preferencesEditor.PutInt ("playerDiams", nombreDiams);
			preferencesEditor.Apply ();
		}

		/************************ FEEDBACK *******************************/

		private void DemanderAvis()
		{
			// Three states: null is the first question, true means the player likes the game and
			// is now asked for a review, false means they do not and are asked for feedback.
			bool? like = null;
			var customView = LayoutInflater.Inflate (Resource.Layout.popUpLayoutDemande, null);
			var dialog = new AlertDialog.Builder (this).Create ();

			dialog.SetView (customView, 0, 0, 0, 0);
			// Tapping outside does not close this dialog, so the player must answer with a button.
			dialog.SetCanceledOnTouchOutside (false);

			TextView popUpTextTitle = customView.FindViewById<TextView> (Resource.Id.textTitle);
			popUpTextTitle.SetTypeface (fontITC, TypefaceStyle.Bold);

			TextView popUpTextMessage = customView.FindViewById<TextView> (Resource.Id.textMessage);
			popUpTextMessage.SetTypeface (fontITC, TypefaceStyle.Normal);

			Button popUpButtonNo = customView.FindViewById<Button> (Resource.Id.buttonNo);
			Button popUpButtonYes = customView.FindViewById<Button> (Resource.Id.buttonYes);

			popUpButtonNo.SetTypeface (fontITC, TypefaceStyle.Bold);
			popUpButtonYes.SetTypeface (fontITC, TypefaceStyle.Bold);

			/************ BUTTON ACTIONS ***************/

			popUpButtonYes.Click += delegate {

				// The first Yes switches to the review question; a Yes after that records
				// alreadyComment and opens the store page.
				if (like == null) {
					popUpTextTitle.Text = Resources.GetString (Resource.String.titleLike);
					popUpTextMessage.Text = Resources.GetString (Resource.String.messageLike);
					popUpButtonNo.Text = Resources.GetString (Resource.String.answerNoAvis);
					popUpButtonYes.Text = Resources.GetString (Resource.String.answerYesAvis);
					like = true;
				} else if (like == true) {
					// REVIEW
					preferencesEditor = preferences.Edit ();
					preferencesEditor.PutBoolean ("alreadyComment", true);
					preferencesEditor.Apply ();

					OuvrirPageReview ();
					dialog.Dismiss ();
				} else {
					// FEEDBACK
					preferencesEditor = preferences.Edit ();
					preferencesEditor.PutBoolean ("alreadyComment", true);
					preferencesEditor.Apply ();

					OuvrirMailContact ();
					dialog.Dismiss ();
				}
			}; 
			popUpButtonNo.Click += delegate {

				// The first No saves answeredNo at once, so the prompt never returns even if the
				// dialog is closed from here. A second No only closes it.
				if (like == null) {
					popUpTextTitle.Text = Resources.GetString (Resource.String.titleDislike);
					popUpTextMessage.Text = Resources.GetString (Resource.String.messageDislike);
					popUpButtonNo.Text = Resources.GetString (Resource.String.answerNoAvis);
					popUpButtonYes.Text = Resources.GetString (Resource.String.answerYesAvis);
					preferencesEditor = preferences.Edit ();
					preferencesEditor.PutBoolean ("answeredNo", true);
					preferencesEditor.Apply ();

					like = false;
				} else {
					dialog.Dismiss ();
				}
			};
			dialog.Show ();
		}

		private void FinDuJeu()
		{
			// Shown when the level id passes the level count; it only has an OK button.
			var customView = LayoutInflater.Inflate (Resource.Layout.popUpLayoutFinDuJeu, null);
			var dialog = new AlertDialog.Builder (this).Create ();

			dialog.SetView (customView, 0, 0, 0, 0);
			dialog.SetCanceledOnTouchOutside (true);

			TextView popUpTextTitle = customView.FindViewById<TextView> (Resource.Id.textTitle);
			popUpTextTitle.SetTypeface (fontITC, TypefaceStyle.Bold);

			TextView popUpTextMessage = customView.FindViewById<TextView> (Resource.Id.textMessage);
			popUpTextMessage.SetTypeface (fontITC, TypefaceStyle.Normal);

			Button popUpButtonOK = customView.FindViewById<Button> (Resource.Id.buttonOK);
			popUpButtonOK.SetTypeface (fontITC, TypefaceStyle.Bold);

			/************ BUTTON ACTIONS ***************/

			popUpButtonOK.Click += delegate {
				dialog.Dismiss ();
			};
			dialog.Show ();
		}

		/**************************************************************/

		private void OuvrirMailContact ()
		{
			// The message/rfc822 type limits the chooser to e-mail apps; with none, the chooser says so.
			Intent email = new Intent (Intent.ActionSend);
			email.PutExtra (Intent.ExtraEmail, new string[]{ "contact@mail.example" });
			email.PutExtra (Intent.ExtraSubject, "[4 Numbers Android] - Contact");
			email.SetType ("message/rfc822");

			StartActivity (Intent.CreateChooser (email, "Contact"));
		}

		/**************************************************************/

		private void OuvrirPageReview()
		{
			Intent linkPage = new Intent (Intent.ActionView);
			// The market: scheme opens the store app. If no app handles it, the
			// ActivityNotFoundException is caught and a toast is shown instead.
			linkPage.SetData (Android.Net.Uri.Parse ("market://details?id=" + ApplicationContext.PackageName));
			try
			{
				StartActivity(linkPage);
			}
			catch (ActivityNotFoundException)
			{
				Toast.MakeText (this, Resources.GetString (Resource.String.noPlayStore), ToastLength.Short).Show ();
			}
		}

		/**************************************************************/

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			// Frees the media players' native resources; they are not used after the activity is
			// destroyed.
			soundTap.Release ();
			soundTapRevert.Release ();
			soundWin.Release ();
		}

		/**************************************************************/

		private void ChargerInterstitiel(InterstitialAd ad)
		{
			// Each call sends a new request; it runs once at start and again after each close or
			// reward.
			AdRequest request = new AdRequest.Builder().Build();
			ad.LoadAd(request);
		}

		/**************************************************************/

		private void OuvrirInterstitiel()
		{
			// If no ad is loaded yet, it is skipped without notice, so a fifth level can pass with
			// no ad.
			if (adInterstitial.IsLoaded) {
				adInterstitial.Show ();
			}
		}
		/**************************************************************/
	}
}

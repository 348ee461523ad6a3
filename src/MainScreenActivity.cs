/*
 * Runs the portrait start screen. The play button starts GameActivity, and the contact button
 * opens an email chooser; each plays its own sound first. OnCreate reads the shared preferences.
 * If the user has neither declined nor already commented, it shows a two-step rating dialog when
 * the stored opening count is exactly 5, 10 or 12. The dialog saves the user's answers back to
 * preferences, and both MediaPlayer instances are released in OnDestroy.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Widget;

namespace _4Numbers
{
	[Activity(Label = "4 Numbers", MainLauncher = false, Icon = "@drawable/icon", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class MainScreenActivity : Activity
	{
		Button buttonJouer;
        ImageButton buttonContact;
        TextView textCurrentLevel;
        TextView textNbLevel;

		Android.Graphics.Typeface fontITC;

		/// <summary>
		/// These are the default shared preferences, holding the keys numberOfAppOpening,
		/// answeredNo and alreadyComment that decide whether the rating prompt appears.
		/// </summary>
		ISharedPreferences preferences;
		ISharedPreferencesEditor preferencesEditor;

		/// <summary>
		/// Both players are created once in OnCreate and reused on every click, then released in
		/// OnDestroy.
		/// </summary>
		MediaPlayer soundTap;
		MediaPlayer soundPlay;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

			// Set our view from the "MainScreen" layout resource
			SetContentView(Resource.Layout.MainScreen);

			// Find our widget
			buttonJouer = FindViewById<Button>(Resource.Id.buttonJouer);
            buttonContact = FindViewById<ImageButton>(Resource.Id.buttonContact);

			// Set font
			fontITC = Android.Graphics.Typeface.CreateFromAsset(Assets, "fonts/ITCKRIST.TTF");
			buttonJouer.SetTypeface(fontITC, Android.Graphics.TypefaceStyle.Normal);

			// Create sound
			soundTap = MediaPlayer.Create(this, Resource.Raw.sound_tap); // Activity context
			soundPlay = MediaPlayer.Create(this, Resource.Raw.sound_play); // Activity context

            // Event
            buttonJouer.Click += ButtonJouer_Click;
            buttonContact.Click += ButtonContact_Click;

			preferences = PreferenceManager.GetDefaultSharedPreferences(this);
			int nbAppOpening = preferences.GetInt("numberOfAppOpening", 0);
			bool answeredNo = preferences.GetBoolean("answeredNo", false);
			bool answeredComment = preferences.GetBoolean("alreadyComment", false);

			// Once either flag is stored as true, the prompt is suppressed for good, because
			// nothing in this class sets it back to false.
			if (!answeredNo && !answeredComment)
			{
				// Only exact counts trigger the prompt: a count of 5 shows it, 6 through 9 do not,
				// and 10 and 12 show it again.
				switch (nbAppOpening)
				{
					case 5:
					case 10:
					case 12:
						DemanderAvis();
						break;
				}
			}
        }

		private void ButtonContact_Click(object sender, System.EventArgs e)
		{
			soundTap.Start();
			OuvrirMailContact();
		}

        private void ButtonJouer_Click(object sender, System.EventArgs e)
        {
			soundPlay.Start();
			StartActivity(new Intent(Application.Context, typeof(GameActivity)));
        }

		private void DemanderAvis()
		{
			// Tracks the dialog's step: null before any answer, true after a first Yes, false
			// after a first No. Both handlers read it to choose between changing the text and
			// finishing.
			bool? like = null;

			var contentScore = LayoutInflater.Inflate(Resource.Layout.ScoreLayout, null);
			var dialog = new AlertDialog.Builder(this).Create();
			dialog.SetView(contentScore, 0, 0, 0, 0);
			// A tap outside the dialog does not close it, so in that case only the buttons end it.
			dialog.SetCanceledOnTouchOutside(false);

			TextView textTitle = contentScore.FindViewById<TextView>(Resource.Id.textTitle);
			textTitle.SetTypeface(fontITC, Android.Graphics.TypefaceStyle.Bold);

			TextView textMessage = contentScore.FindViewById<TextView>(Resource.Id.textMessage);
			textMessage.SetTypeface(fontITC, Android.Graphics.TypefaceStyle.Normal);

			Button buttonNo = contentScore.FindViewById<Button>(Resource.Id.buttonNo);
			Button buttonYes = contentScore.FindViewById<Button>(Resource.Id.buttonYes);
			buttonNo.SetTypeface(fontITC, Android.Graphics.TypefaceStyle.Bold);
			buttonYes.SetTypeface(fontITC, Android.Graphics.TypefaceStyle.Bold);

			// Yes then Yes stores alreadyComment and opens the store page. No then Yes stores
			// answeredNo and alreadyComment and opens the contact email.
			buttonYes.Click += (sender, e) =>
			{
                soundTap.Start();
				if (!like.HasValue)
				{
					textTitle.Text = Resources.GetString(Resource.String.aime_titre);
					textMessage.Text = Resources.GetString(Resource.String.aime_message);
					buttonNo.Text = Resources.GetString(Resource.String.aime_non);
					buttonYes.Text = Resources.GetString(Resource.String.aime_oui);

					like = true;
				}
				else
				{
					// This branch runs only on a second press, so like is already true or false
					// here.
					if (like == true)
					{
						preferencesEditor = preferences.Edit();
						preferencesEditor.PutBoolean("alreadyComment", true);
						preferencesEditor.Apply();

						OuvrirPageReview();
						dialog.Dismiss();
					}
					else
					{
						preferencesEditor = preferences.Edit();
						preferencesEditor.PutBoolean("alreadyComment", true);
						preferencesEditor.Apply();

						OuvrirMailContact();
						dialog.Dismiss();
					}
				}
			};

			// A first No stores answeredNo at once, so the prompt stays off even if the user goes
			// no further. A second No only closes the dialog and saves nothing, so after a first
			// Yes the prompt can return at a later count.
			buttonNo.Click += (sender, e) =>
			{
                soundTap.Start();
				if (!like.HasValue)
				{
					textTitle.Text = Resources.GetString(Resource.String.sinaime_titre);
					textMessage.Text = Resources.GetString(Resource.String.sinaime_message);
					buttonNo.Text = Resources.GetString(Resource.String.aime_non);
					buttonYes.Text = Resources.GetString(Resource.String.aime_oui);

					preferencesEditor = preferences.Edit();
					preferencesEditor.PutBoolean("answeredNo", true);
					preferencesEditor.Apply();

					like = false;
				}
				else
				{
					dialog.Dismiss();
				}
			};

			dialog.Show();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			soundTap.Release();
			soundPlay.Release();
		}

		private void OuvrirMailContact()
		{
			// ActionSend with the message/rfc822 type limits the chooser to apps that handle
			// email. The recipient and subject are prefilled as extras.
			Intent emailIntent = new Intent(Intent.ActionSend);

			emailIntent.PutExtra(Intent.ExtraEmail, new string[] { "contact@mail.example" });
			emailIntent.PutExtra(Intent.ExtraSubject, "[4 Numbers Android] - Contact");
			emailIntent.SetType("message/rfc822");

			StartActivity(Intent.CreateChooser(emailIntent, "Contact"));
		}

		private void OuvrirPageReview()
		{
            // The market URI is built from the running package name, so it opens this app's own
            // store listing.
            var uri = Android.Net.Uri.Parse("market://details?id=" + this.ApplicationContext.PackageName);
			var myAppLinkToMarket = new Intent(Intent.ActionView, uri);
			try
			{
				StartActivity(myAppLinkToMarket);
			}
			catch (ActivityNotFoundException)
			{
				Toast.MakeText(this, Resources.GetString(Resource.String.error_noPlayStore), ToastLength.Short).Show();
			}
		}
    }
}

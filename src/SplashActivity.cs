/*
 * Loads the levels from the levels.txt asset into Manager, adds one to the saved count of app
 * openings, then opens MainScreenActivity and finishes, so back does not return here.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using _4Numbers.Shared;

namespace _4Numbers
{
	[Activity(Label = "4 Numbers", MainLauncher = true, Icon = "@drawable/icon", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class SplashActivity : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Charger les niveaux
			Manager.ChargerLesLevels(Assets.Open("levels.txt"));

			// Compter les ouvertures, pour la demande d'avis de l'ecran principal
			ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
			ISharedPreferencesEditor preferencesEditor = preferences.Edit();
			// A missing key reads as 0, so the first launch saves 1.
			preferencesEditor.PutInt("numberOfAppOpening", preferences.GetInt("numberOfAppOpening", 0) + 1);
			preferencesEditor.Apply();

			StartActivity(new Intent(Application.Context, typeof(MainScreenActivity)));
			Finish();
		}
	}
}

/*
 * Plays the app through Telephone, as the device program does, and checks the screen text, the
 * console output and the saved preferences. The constructor gives each test a new temporary
 * preferences folder, empties the shared window and no-app lists and captures the console in
 * sortie, where ads, intents, toasts and chooser messages are printed. Jouer launches and then
 * runs device lines, Taper only runs them; both return the top screen. Tests run one at a time
 * because all of this state is static.
 */
using System.Text.RegularExpressions;
using _4Numbers.Shared;
using Android.App;
using Android.Content;
using Android.Preferences;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays the app as the device program does, with its own preferences folder.
public class JeuTests
{
	readonly StringWriter sortie = new ();

	public JeuTests ()
	{
		// PreferenceManager reopens its file when this path changes, so no saved value carries
		// over from another test.
		Environment.SetEnvironmentVariable ("ANDROID_DATA", Directory.CreateTempSubdirectory ().FullName);
		Context.Fenetres.Clear ();
		Context.SansApplication.Clear ();
		Console.SetOut (sortie);
	}

	static ISharedPreferences Preferences => PreferenceManager.GetDefaultSharedPreferences (Application.Context);

	/// <summary>
	/// Values saved before Jouer are read at launch; values saved mid-test show on the next
	/// GameActivity.
	/// </summary>
	static void Sauver (string cle, int valeur)
	{
		ISharedPreferencesEditor editeur = Preferences.Edit ();
		editeur.PutInt (cle, valeur);
		editeur.Apply ();
	}

	static string Taper (params string[] lignes)
	{
		foreach (string ligne in lignes)
			Telephone.Executer (ligne);
		return Telephone.Ecran ();
	}

	/// <summary>
	/// The launcher is SplashActivity, so each call counts one more opening.
	/// </summary>
	static string Jouer (params string[] lignes)
	{
		Telephone.Demarrer ();
		return Taper (lignes);
	}

	/// <summary>
	/// With no title on screen the match is empty and int.Parse throws.
	/// </summary>
	static int Niveau => int.Parse (Regex.Match (Telephone.Ecran (), @"textTitle: (\d+)").Groups [1].Value);

	// Taps the operators that SolveLevel finds for the level on screen
	static string Resoudre () => Taper (Manager.SolveLevel (Manager.lesLevels [Niveau])
		.Select (op => "tap " + new Dictionary<string, string> { ["+"] = "plus", ["-"] = "moins", ["x"] = "fois", ["/"] = "div" } [op]).ToArray ());

	[Fact]
	public void Lancement_ChargeLesNiveauxCompteLOuvertureEtOuvreLEcranPrincipal ()
	{
		// A header naming the top window, then one line per visible view with an id, with its text
		// if any.
		Assert.Equal ("== MainScreenActivity ==\nbuttonJouer: Play\nbuttonContact:\n", Jouer ());
		Assert.Equal (40, Manager.lesLevels.Count);
		Assert.Equal (1, Preferences.GetInt ("numberOfAppOpening", 0));
	}

	[Fact]
	public void EcranPrincipal_JouerOuvreLeJeuEtContactDonneUnEmail ()
	{
		Assert.StartsWith ("== GameActivity ==", Jouer ("tap buttonJouer"));
		Assert.StartsWith ("== MainScreenActivity ==", Taper ("back", "tap buttonContact"));
		Assert.Contains ("intent: android.intent.action.SEND message/rfc822 android.intent.extra.EMAIL=contact@mail.example", sortie.ToString ());
		// With no mail app the system's chooser says so, and the app stays open
		Context.SansApplication.Add (Intent.ActionSend);
		Assert.StartsWith ("== MainScreenActivity ==", Taper ("tap buttonContact"));
		Assert.EndsWith ("chooser: no app\n", sortie.ToString ());
	}

	[Fact]
	public void DemandeDAvis_ALaCinquiemeDixiemeEtDouziemeOuvertureSeulement ()
	{
		// Each pass drops the windows and launches again, so pass n is opening n.
		int[] ouvertures = Enumerable.Range (1, 13).Where (n => {
			Context.Fenetres.Clear ();
			return Jouer ().StartsWith ("== dialog ==");
		}).ToArray ();
		Assert.Equal (new[] { 5, 10, 12 }, ouvertures);
	}

	// The fifth opening asks; the answers store their flags, and only Yes then No lets the tenth ask again
	[Theory]
	[InlineData ("buttonYes", "buttonYes", "intent: android.intent.action.VIEW market://details?id=example.fournumbers", false, true)]
	[InlineData ("buttonYes", "buttonNo", null, false, false)]
	[InlineData ("buttonNo", "buttonYes", "intent: android.intent.action.SEND", true, true)]
	[InlineData ("buttonNo", "buttonNo", null, true, false)]
	public void DemandeDAvis_LesQuatreReponses (string premiere, string seconde, string intent, bool answeredNo, bool alreadyComment)
	{
		// The next launch is the fifth opening; the second question stays open after outside.
		Sauver ("numberOfAppOpening", 4);
		Assert.StartsWith ("== dialog ==", Jouer ("tap " + premiere, "outside"));
		Assert.StartsWith ("== MainScreenActivity ==", Taper ("tap " + seconde));
		Assert.Equal (intent != null, sortie.ToString ().Contains ("intent:"));
		Assert.Contains (intent ?? "", sortie.ToString ());
		Assert.Equal (answeredNo, Preferences.GetBoolean ("answeredNo", false));
		Assert.Equal (alreadyComment, Preferences.GetBoolean ("alreadyComment", false));
		// The next launch is the tenth opening.
		Sauver ("numberOfAppOpening", 9);
		Context.Fenetres.Clear ();
		Assert.Equal (!answeredNo && !alreadyComment, Jouer ().StartsWith ("== dialog =="));
	}

	[Fact]
	public void Jeu_AfficheLeNiveauEtLesDiamsSauves ()
	{
		// Nothing saved gives level 1 and 0 diams; its numbers are 9, 9, 6, 5 with result 30.
		Assert.Contains ("textTitle: 1\ndiamsZone:\ntextDiams: 0\nnbA: 9\nflecheD:\nnbB: 9\nflecheB:\nnbC: 6\nflecheG:\nnbD: 5\nnbResult: 30\n", Jouer ("tap buttonJouer"));
		Sauver ("playerLevel", 3);
		Sauver ("playerDiams", 7);
		Assert.Contains ("textTitle: 3\ndiamsZone:\ntextDiams: 7\nnbA: 8", Taper ("back", "tap buttonJouer"));
	}

	// Level 1 is 9 9 6 5 = 30
	[Fact]
	public void Operateurs_RemplissentDBGEtLaSommeEntiereEstVerifiee ()
	{
		string ecran = Jouer ("tap buttonJouer", "tap plus", "tap fois");
		// plus fills D, fois fills B; G is still empty, so no verdict shows.
		Assert.Contains ("flecheD: +\nnbB: 9\nflecheB: x\nnbC: 6\nflecheG:\n", ecran);
		Assert.DoesNotContain ("textGagnePerdu", ecran);
		ecran = Taper ("tap moins", "tap div");
		// moins fills G: ((9+9)x6)-5 = 103, wrong; div finds no empty slot.
		Assert.Contains ("flecheD: +\nnbB: 9\nflecheB: x\nnbC: 6\nflecheG: -\n", ecran);
		Assert.Contains ("textGagnePerdu: Wrong, try again", ecran);
		// Tapping a filled slot empties it.
		Assert.Contains ("flecheD: +\nnbB: 9\nflecheB:\n", Taper ("tap flecheB"));
		ecran = Taper ("tap flecheD", "tap moins", "tap plus", "tap flecheG", "tap fois");
		// D, B and G end as -, + and x: ((9-9)+6)x5 = 30.
		Assert.Contains ("flecheD: -\nnbB: 9\nflecheB: +\nnbC: 6\nflecheG: x\n", ecran);
		Assert.Contains ("gagneLayout:\ntextGagne: Well done!\nbuttonContinuer: Continue\n", ecran);
		Assert.DoesNotContain ("textGagnePerdu", ecran);
	}

	[Fact]
	public void Continuer_DonneDeuxDiamsEtSauveLeNiveauSuivant ()
	{
		Jouer ("tap buttonJouer");
		Resoudre ();
		string ecran = Taper ("tap buttonContinuer");
		// Continue adds 2 diams and opens level 2.
		Assert.Contains ("textTitle: 2\ndiamsZone:\ntextDiams: 2\n", ecran);
		Assert.DoesNotContain ("gagneLayout", ecran);
		Assert.Equal (2, Preferences.GetInt ("playerLevel", 1));
		Assert.Equal (2, Preferences.GetInt ("playerDiams", 0));
		Assert.Empty (sortie.ToString ());
	}

	[Fact]
	public void Continuer_UnInterstitielApresChaqueCinquiemeNiveauRechargeUneFoisFerme ()
	{
		Sauver ("playerLevel", 5);
		Jouer ("tap buttonJouer");
		for (int niveau = 5; niveau <= 10; niveau++) {
			Resoudre ();
			Taper ("tap buttonContinuer");
		}
		// Solving levels 5 to 10 shows the interstitial after 5 and 10 only; the second shows it
		// was loaded again after closing.
		Assert.Equal ("ad: ca-app-pub-0000000000000000/0000000001\nad: ca-app-pub-0000000000000000/0000000001\n", sortie.ToString ());
		Assert.Equal (11, Niveau);
	}

	[Fact]
	public void Continuer_DemandeLAvisEnArrivantAuNiveau12 ()
	{
		Sauver ("playerLevel", 11);
		Jouer ("tap buttonJouer");
		Resoudre ();
		Assert.StartsWith ("== dialog ==", Taper ("tap buttonContinuer"));
		// outside leaves the question open; Yes, Yes opens the store page and the game stays on
		// 12.
		Assert.StartsWith ("== GameActivity ==\ntextTitle: 12", Taper ("outside", "tap buttonYes", "tap buttonYes"));
		Assert.Contains ("intent: android.intent.action.VIEW market://details?id=example.fournumbers", sortie.ToString ());
		Assert.True (Preferences.GetBoolean ("alreadyComment", false));
		Resoudre ();
		Assert.StartsWith ("== GameActivity ==\ntextTitle: 13", Taper ("tap buttonContinuer"));
	}

	[Fact]
	public void Continuer_LAvisNegatifSansApplicationDeMailLaisseLeJeuOuvert ()
	{
		Sauver ("playerLevel", 11);
		Context.SansApplication.Add (Intent.ActionSend);
		Jouer ("tap buttonJouer");
		Resoudre ();
		Assert.StartsWith ("== GameActivity ==\ntextTitle: 12", Taper ("tap buttonContinuer", "tap buttonNo", "tap buttonYes"));
		// No, then Yes asks for a mail app; with none, only the chooser's line is printed.
		Assert.Equal ("chooser: no app\n", sortie.ToString ());
	}

	[Fact]
	public void Aide_FermerOuPremierOperateurPour15Diams ()
	{
		Sauver ("playerDiams", 15);
		Assert.StartsWith ("== dialog ==", Jouer ("tap buttonJouer", "tap buttonHelp"));
		Assert.StartsWith ("== GameActivity ==", Taper ("tap buttonDiams15"));
		// buttonDiams15 only closed help; after plus, plus, help's buttonDiams30 spends all 15
		// diams and leaves just D, set to -, which level 1 needs.
		string ecran = Taper ("tap plus", "tap plus", "tap diamsZone", "tap buttonDiams30");
		Assert.Contains ("textDiams: 0\nnbA: 9\nflecheD: -\nnbB: 9\nflecheB:\nnbC: 6\nflecheG:\n", ecran);
		Assert.Equal (0, Preferences.GetInt ("playerDiams", -1));
	}

	[Fact]
	public void Aide_SauterLeNiveauPour30DiamsEstSauve ()
	{
		Sauver ("playerDiams", 30);
		// buttonDiams50 spends 30 diams to skip the level, and the skip is saved.
		Jouer ("tap buttonJouer", "tap buttonHelp", "tap buttonDiams50");
		Assert.Contains ("textTitle: 2\ndiamsZone:\ntextDiams: 0\n", Taper ("back", "tap buttonJouer"));
	}

	[Fact]
	public void Aide_SansAssezDeDiamsUnToastEtRienNEstDepense ()
	{
		Sauver ("playerDiams", 29);
		// With 29: buttonDiams50 (30) fails, the first buttonDiams30 (15) leaves 14, the second
		// fails.
		string ecran = Jouer ("tap buttonJouer", "tap buttonHelp", "tap buttonDiams50", "tap buttonHelp", "tap buttonDiams30", "tap buttonHelp", "tap buttonDiams30");
		Assert.Equal ("toast: Not enough gems\ntoast: Not enough gems\n", sortie.ToString ());
		Assert.Contains ("textTitle: 1\ndiamsZone:\ntextDiams: 14\n", ecran);
	}

	[Fact]
	public void Aide_UneVideoDonne30Diams ()
	{
		string ecran = Jouer ("tap buttonJouer", "tap buttonHelp", "tap buttonReview", "back");
		// The video's reward gives 30 diams, and the next help offers the video again.
		Assert.Equal ("ad: ca-app-pub-0000000000000000/0000000002\ntoast: You earned 30 gems\n", sortie.ToString ());
		Assert.Contains ("textDiams: 30\n", ecran);
		Assert.Contains ("buttonReview", Taper ("tap buttonHelp"));
	}

	[Fact]
	public void FinDuJeu_ApresLeDernierNiveauLeDernierEstAfficheAvecLaFin ()
	{
		Sauver ("playerLevel", 40);
		Jouer ("tap buttonJouer");
		Resoudre ();
		// Solving the last level opens the end dialog.
		Assert.Equal ("== dialog ==\ntextTitle: Congratulations!\ntextMessage: You have finished every level.\nbuttonOK: OK\n", Taper ("tap buttonContinuer"));
		// OK returns to level 40 on screen while 41 is saved.
		Assert.StartsWith ("== GameActivity ==\ntextTitle: 40\n", Taper ("tap buttonOK"));
		Assert.Equal (41, Preferences.GetInt ("playerLevel", 1));
	}

	[Fact]
	public void Manager_CalculeChaqueOperateurEnEntiers ()
	{
		// Integer division: 7 / 2 gives 3.
		Assert.Equal (new[] { 9, 5, 14, 3 }, new[] { "+", "-", "x", "/" }.Select (op => Manager.CalculerLeResultatPour (7, op, 2)));
		Assert.Throws<ArgumentException> (() => Manager.CalculerLeResultatPour (7, "%", 2));
	}

	[Fact]
	public void Manager_ChaqueNiveauLivreEstResoluParSolveLevel ()
	{
		Manager.ChargerLesLevels (File.OpenRead (Path.Combine (AppContext.BaseDirectory, "Assets/levels.txt")));
		Assert.Equal (Enumerable.Range (1, 40), Manager.lesLevels.Keys);
		foreach (Level level in Manager.lesLevels.Values) {
			string[] solution = Manager.SolveLevel (level);
			int res = Manager.CalculerLeResultatPour (Manager.CalculerLeResultatPour (Manager.CalculerLeResultatPour (level.Nb1, solution [0], level.Nb2), solution [1], level.Nb3), solution [2], level.Nb4);
			Assert.Equal (level.Result, res);
		}
		// No operators on four 1s get past 4, so the search returns null.
		Assert.Null (Manager.SolveLevel (new Level { Nb1 = 1, Nb2 = 1, Nb3 = 1, Nb4 = 1, Result = 99 }));
	}
}

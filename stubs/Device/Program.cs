// Plays the phone's part: starts the app's launcher, prints the top window as text and takes
// "tap ID", "back" and "outside" from standard input.
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

Telephone.Demarrer ();
Console.Write (Telephone.Ecran ());
string ligne;
// The loop stops once the last window closes; a phone would show its home screen instead.
while (Context.Fenetres.Count > 0 && (ligne = Console.ReadLine ()) != null) {
	Telephone.Executer (ligne);
	Console.Write (Telephone.Ecran ());
}

public static class Telephone
{
	static object Haut => Context.Fenetres.Last ();
	static View Racine => Haut is AlertDialog dialogue ? dialogue.Vue : ((Activity)Haut).Contenu;

	// Les vues visibles qui ont un identifiant
	static IEnumerable<View> Vues (View vue) => vue.Visibility != ViewStates.Visible ? [] : vue.Enfants.SelectMany (Vues).Prepend (vue).Where (v => v.Nom != null);

	public static void Demarrer ()
	{
		Type lanceur = Assembly.Load ("4Numbers").GetTypes ().First (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
		Application.Context.StartActivity (new Intent (Application.Context, lanceur));
	}

	public static string Ecran ()
	{
		if (Context.Fenetres.Count == 0)
			return "(no activity)\n";
		string nom = Haut is AlertDialog ? "dialog" : Haut.GetType ().Name;
		return string.Concat (Vues (Racine).Select (v => $"{v.Nom}: {(v as TextView)?.Text}".TrimEnd () + "\n").Prepend ($"== {nom} ==\n"));
	}

	public static void Executer (string ligne)
	{
		string[] mots = ligne.Split (' ');
		if (mots [0] == "tap")
			Vues (Racine).FirstOrDefault (v => v.Nom == mots [1])?.PerformClick ();
		else if (mots [0] == "back" && Haut is AlertDialog dialogue)
			dialogue.Dismiss ();
		else if (mots [0] == "back")
			((Activity)Haut).Finish ();
		else if (mots [0] == "outside" && Haut is AlertDialog horsDialogue && horsDialogue.CanceledOnTouchOutside)
			horsDialogue.Dismiss ();
	}
}

// Stand-in for the Android framework (Mono.Android), which can't be had here: only what the app
// calls. It reads the app's own files beside it (layouts, strings, assets, manifest), keeps the
// preferences in a file and the open windows in a list, and prints what it hands to other apps.
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace Android.OS
{
	public class Bundle { }
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Portrait }
}

namespace Android.Net
{
	public class Uri
	{
		string texte;
		public static Uri Parse (string texte) => new Uri { texte = texte };
		public override string ToString () => texte;
	}
}

namespace Android.Content.Res
{
	public class AssetManager
	{
		public Stream Open (string chemin) => File.OpenRead (Path.Combine (AppContext.BaseDirectory, "Assets", chemin));
	}

	public class Resources
	{
		// La classe Resource de l'application, prise dans l'assembly de la premiere activite lancee
		internal static Type R;

		internal static (string type, string nom) Nom (int id)
		{
			foreach (Type type in R.GetNestedTypes ())
				foreach (FieldInfo champ in type.GetFields ())
					if ((int)champ.GetValue (null) == id)
						return (type.Name, champ.Name);
			throw new NotFoundException ("0x" + id.ToString ("x"));
		}

		internal static int Id (string nom) => (int)R.GetNestedType ("Id").GetField (nom).GetValue (null);

		// Le fichier d'une mise en page, d'une animation ou d'un son: sans lui, une exception, comme sur Android
		internal static string Fichier (int id)
		{
			var (type, nom) = Nom (id);
			string dossier = Path.Combine (AppContext.BaseDirectory, "Resources", type == "Animation" ? "anim" : type.ToLower ());
			return Directory.GetFiles (dossier, nom + ".*").FirstOrDefault () ?? throw new NotFoundException (type + "/" + nom);
		}

		internal static string Texte (string nom) => XDocument.Load (Path.Combine (AppContext.BaseDirectory, "Resources/values/Strings.xml")).Root.Elements ()
			.FirstOrDefault (e => (string)e.Attribute ("name") == nom)?.Value ?? throw new NotFoundException ("string/" + nom);

		public string GetString (int id) => Texte (Nom (id).nom);

		public class NotFoundException (string message) : Exception (message) { }
	}
}

namespace Android.Content
{
	public class Context
	{
		// Les fenetres ouvertes, du fond vers le dessus: activites et dialogues
		public static readonly List<object> Fenetres = new ();
		// Les actions qu'aucune autre application ne prend sur ce telephone (vide: toutes sont prises)
		public static readonly List<string> SansApplication = new ();

		public AssetManager Assets { get; } = new AssetManager ();
		public Resources Resources { get; } = new Resources ();
		public LayoutInflater LayoutInflater { get; } = new LayoutInflater ();
		public Context ApplicationContext => Application.Context;
		public string PackageName => (string)XDocument.Load (Path.Combine (AppContext.BaseDirectory, "Properties/AndroidManifest.xml")).Root.Attribute ("package");

		public void StartActivity (Intent intent)
		{
			if (intent.Classe == null) {
				if (intent.Cible != null) {
					// Le choix du systeme passe la cible a l'application choisie, ou dit qu'aucune ne la prend
					try {
						StartActivity (intent.Cible);
					} catch (ActivityNotFoundException) {
						Console.WriteLine ("chooser: no app");
					}
				} else if (SansApplication.Contains (intent.action))
					throw new ActivityNotFoundException ();
				else
					// Une autre application le prend
					Console.WriteLine ("intent: " + intent);
				return;
			}
			Resources.R ??= intent.Classe.Assembly.GetTypes ().First (t => t.Name == "Resource");
			Activity activite = (Activity)Activator.CreateInstance (intent.Classe);
			Fenetres.Add (activite);
			// Unlike Android, which creates the activity later, here it is built, put on top of
			// the window list and given OnCreate with a null bundle before StartActivity returns.
			activite.OnCreate (null);
		}
	}

	public class Intent
	{
		public const string ActionSend = "android.intent.action.SEND", ActionView = "android.intent.action.VIEW";
		public const string ExtraEmail = "android.intent.extra.EMAIL", ExtraSubject = "android.intent.extra.SUBJECT";

		internal Type Classe;
		internal Intent Cible;
		internal string action;
		string type;
		Android.Net.Uri data;
		readonly List<string> extras = new ();

		public Intent (string action, Android.Net.Uri data = null)
		{
			this.action = action;
			this.data = data;
		}

		public Intent (Context context, Type classe) => Classe = classe;

		public static Intent CreateChooser (Intent cible, string titre) => new Intent ("android.intent.action.CHOOSER") { Cible = cible };

		public void PutExtra (string nom, string valeur) => extras.Add (nom + "=" + valeur);
		public void PutExtra (string nom, string[] valeurs) => PutExtra (nom, string.Join (",", valeurs));
		public void SetType (string type) => this.type = type;
		public void SetData (Android.Net.Uri data) => this.data = data;

		public override string ToString () => string.Join (" ", new object[] { action, data, type }.Where (x => x != null).Concat (extras));
	}

	public class ActivityNotFoundException : Exception { }

	public interface ISharedPreferences
	{
		int GetInt (string cle, int defaut);
		bool GetBoolean (string cle, bool defaut);
		ISharedPreferencesEditor Edit ();
	}

	public interface ISharedPreferencesEditor
	{
		void PutInt (string cle, int valeur);
		void PutBoolean (string cle, bool valeur);
		void Apply ();
	}
}

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		static Preferences courantes;

		// Un fichier sous le dossier ANDROID_DATA, sinon sous data/ a cote de l'application; un seul objet par fichier, comme sur Android
		public static ISharedPreferences GetDefaultSharedPreferences (Context context)
		{
			string fichier = Path.Combine (Environment.GetEnvironmentVariable ("ANDROID_DATA") ?? Path.Combine (AppContext.BaseDirectory, "data"), "preferences");
			if (courantes?.Fichier != fichier)
				courantes = new Preferences (fichier);
			return courantes;
		}

		class Preferences : ISharedPreferences, ISharedPreferencesEditor
		{
			public readonly string Fichier;
			readonly Dictionary<string, string> valeurs;

			public Preferences (string fichier)
			{
				Fichier = fichier;
				valeurs = File.Exists (fichier) ? File.ReadLines (fichier).Select (l => l.Split ('=')).ToDictionary (l => l [0], l => l [1]) : new ();
			}

			public int GetInt (string cle, int defaut) => valeurs.TryGetValue (cle, out string v) ? int.Parse (v) : defaut;
			public bool GetBoolean (string cle, bool defaut) => valeurs.TryGetValue (cle, out string v) ? bool.Parse (v) : defaut;
			/// <summary>
			/// The editor is the preferences object itself, so a put is read back at once, even
			/// before Apply; Android shows edits only after Apply or Commit.
			/// </summary>
			public ISharedPreferencesEditor Edit () => this;
			public void PutInt (string cle, int valeur) => valeurs [cle] = valeur.ToString ();
			public void PutBoolean (string cle, bool valeur) => valeurs [cle] = valeur.ToString ();

			public void Apply ()
			{
				Directory.CreateDirectory (Path.GetDirectoryName (Fichier));
				// The whole file is written before Apply returns; Android's Apply writes to disk
				// in the background.
				File.WriteAllLines (Fichier, valeurs.Select (v => v.Key + "=" + v.Value));
			}
		}
	}
}

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label, Icon;
		public bool MainLauncher;
		public Android.Content.PM.ScreenOrientation ScreenOrientation;
	}

	public static class Application
	{
		public static Context Context { get; } = new Context ();
	}

	public class Activity : Context
	{
		public View Contenu;
		protected internal virtual void OnCreate (Android.OS.Bundle savedInstanceState) { }
		public void SetContentView (int layout) => Contenu = LayoutInflater.Inflate (layout, null);
		public T FindViewById<T> (int id) where T : View => Contenu.FindViewById<T> (id);
		protected virtual void OnDestroy () { }
		/// <summary>
		/// OnDestroy runs at once here; on Android the system calls it later.
		/// </summary>
		public void Finish ()
		{
			Fenetres.Remove (this);
			OnDestroy ();
		}
	}

	public class AlertDialog
	{
		public View Vue;
		public bool CanceledOnTouchOutside;
		/// <summary>
		/// The four spacing values are ignored; Android pads the view with them.
		/// </summary>
		public void SetView (View vue, int gauche, int haut, int droite, int bas) => Vue = vue;
		public void SetCanceledOnTouchOutside (bool annule) => CanceledOnTouchOutside = annule;
		public void Show () => Context.Fenetres.Add (this);
		public void Dismiss () => Context.Fenetres.Remove (this);

		public class Builder
		{
			public Builder (Context context) { }
			public AlertDialog Create () => new AlertDialog ();
		}
	}
}

namespace Android.Views
{
	public enum ViewStates { Visible, Invisible, Gone }

	public class View
	{
		// Le nom de l'identifiant dans la mise en page
		public string Nom;
		public int Id;
		public ViewStates Visibility { get; set; }
		public readonly List<View> Enfants = new ();
		public event EventHandler Click;

		/// <summary>
		/// Always true here; Android returns true only when a click listener was called.
		/// </summary>
		public bool PerformClick ()
		{
			Click?.Invoke (this, EventArgs.Empty);
			return true;
		}

		public T FindViewById<T> (int id) where T : View => Id == id ? (T)this : Enfants.Select (e => e.FindViewById<T> (id)).FirstOrDefault (v => v != null);

		// L'animation va tout de suite a sa fin
		public void StartAnimation (Animation animation) => animation.Finir ();
	}

	public class ViewGroup : View { }

	public class LayoutInflater
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

		/// <summary>
		/// root is ignored; Android attaches the built views to a root that is not null.
		/// </summary>
		public View Inflate (int layout, ViewGroup root) => Construire (XDocument.Load (Resources.Fichier (layout)).Root);

		static View Construire (XElement element)
		{
			View vue = (View)Activator.CreateInstance (typeof (View).Assembly.GetTypes ().First (t => t.Name == element.Name.LocalName.Split ('.').Last ()));
			vue.Nom = ((string)element.Attribute (android + "id"))?.Replace ("@+id/", "");
			vue.Id = vue.Nom == null ? 0 : Resources.Id (vue.Nom);
			vue.Visibility = Enum.Parse<ViewStates> ((string)element.Attribute (android + "visibility") ?? "visible", true);
			string texte = (string)element.Attribute (android + "text");
			if (vue is TextView textView)
				textView.Text = texte != null && texte.StartsWith ("@string/") ? Resources.Texte (texte.Substring (8)) : texte;
			vue.Enfants.AddRange (element.Elements ().Select (Construire));
			return vue;
		}
	}
}

namespace Android.Views.Animations
{
	public class Animation
	{
		public event EventHandler<AnimationEndEventArgs> AnimationEnd;
		internal void Finir () => AnimationEnd?.Invoke (this, new AnimationEndEventArgs ());

		public class AnimationEndEventArgs : EventArgs { }
	}

	public static class AnimationUtils
	{
		public static Animation LoadAnimation (Context context, int id)
		{
			// Only checks that the file exists; its contents are not read, so no duration or
			// effect applies.
			Resources.Fichier (id);
			return new Animation ();
		}
	}
}

namespace Android.Widget
{
	public class TextView : View
	{
		public string Text { get; set; }
		/// <summary>
		/// Empty: the font is not changed, as Android would change it.
		/// </summary>
		public void SetTypeface (Android.Graphics.Typeface police, Android.Graphics.TypefaceStyle style) { }
	}

	public class Button : TextView { }

	public class ImageButton : View { }

	public class LinearLayout : ViewGroup { }

	public enum ToastLength { Short, Long }

	public class Toast
	{
		string texte;
		public static Toast MakeText (Context context, string texte, ToastLength duree) => new Toast { texte = texte };
		public void Show () => Console.WriteLine ("toast: " + texte);
	}
}

namespace Android.Graphics
{
	public enum TypefaceStyle { Normal, Bold }

	public class Typeface
	{
		// Le fichier de la police doit exister; le texte n'est pas dessine
		public static Typeface CreateFromAsset (AssetManager assets, string chemin)
		{
			assets.Open (chemin).Dispose ();
			return new Typeface ();
		}
	}
}

namespace Android.Media
{
	public class MediaPlayer
	{
		// Le fichier du son doit exister; rien ne joue
		public static MediaPlayer Create (Context context, int id)
		{
			Resources.Fichier (id);
			return new MediaPlayer ();
		}

		public void Start () { }
		public void Release () { }
	}
}

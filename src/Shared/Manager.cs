using System;
using System.Collections.Generic;
using System.IO;

namespace _4Numbers.Shared
{
	public static class Manager
	{
		/// <summary>
		/// The levels keyed by their id, from 1; null until ChargerLesLevels has run.
		/// </summary>
		public static Dictionary<int, Level> lesLevels;

		// Les textes des boutons operateurs
		private static readonly string[] operateurs = { "+", "-", "x", "/" };

		/// <summary>
		/// Reads one level a line, "Nb1 Nb2 Nb3 Nb4 Result".
		/// </summary>
		public static void ChargerLesLevels (Stream flux)
		{
			lesLevels = new Dictionary<int, Level> ();
			using (StreamReader lecteur = new StreamReader (flux)) {
				string ligne;
				while ((ligne = lecteur.ReadLine ()) != null) {
					string[] nb = ligne.Split (' ');
					lesLevels.Add (lesLevels.Count + 1, new Level {
						Nb1 = int.Parse (nb [0]),
						Nb2 = int.Parse (nb [1]),
						Nb3 = int.Parse (nb [2]),
						Nb4 = int.Parse (nb [3]),
						Result = int.Parse (nb [4])
					});
				}
			}
		}

		public static int CalculerLeResultatPour (int nombre1, string operateur, int nombre2)
		{
			switch (operateur) {
			case "+":
				return nombre1 + nombre2;
			case "-":
				return nombre1 - nombre2;
			case "x":
				return nombre1 * nombre2;
			case "/":
				return nombre1 / nombre2;
			}
			throw new ArgumentException (operateur);
		}

		/// <summary>
		/// The operators for the slots D, B and G that give the level's result, or null.
		/// </summary>
		public static string[] SolveLevel (Level level)
		{
			foreach (string opD in operateurs) {
				foreach (string opB in operateurs) {
					foreach (string opG in operateurs) {
						int res = CalculerLeResultatPour (CalculerLeResultatPour (CalculerLeResultatPour (level.Nb1, opD, level.Nb2), opB, level.Nb3), opG, level.Nb4);
						if (res == level.Result) {
							return new string[] { opD, opB, opG };
						}
					}
				}
			}
			return null;
		}
	}
}

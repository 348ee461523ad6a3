namespace _4Numbers.Shared
{
	/// <summary>
	/// One level: ((Nb1 op Nb2) op Nb3) op Nb4 must give Result.
	/// </summary>
	public class Level
	{
		public int Nb1 { get; set; }
		public int Nb2 { get; set; }
		public int Nb3 { get; set; }
		public int Nb4 { get; set; }
		public int Result { get; set; }
	}
}

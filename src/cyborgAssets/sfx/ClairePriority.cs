namespace Assets.com.cyborgAssets.sfx
{
	/// <summary>
	/// Claire priority. Used to specify importance for the sfx system called claire. (Important SFX will interrupt others)
	/// </summary>
	public class ClairePriority
	{
		/// <summary>
		/// FLAG and LOW share the value 10, and HIGHSCORE and MEDIUM share 20, so they rank
		/// equally.
		/// </summary>
		public const int FLAG = 10;
		public const int HIGHSCORE = 20;
		/// <summary>
		/// Equal to MILLION, 1,000,000, above every other level.
		/// </summary>
		public const int NEW_CHARACTER = 10 * 100000;

		public const int LOW = 10;
		public const int MEDIUM = 20;
		public const int HIGH = 30;
		public const int VERY_HIGH = 40;

		public const int MILLION = 10 * 100000;


	}
}

namespace GUI3D
{
	/// <summary>
	/// The mob the player rides for: a run reaching its objective wins and counts towards the
	/// mob's qualification.
	/// </summary>
	public class MobMissionManager : MonoBehaviorSingleton<MobMissionManager>
	{
		/// <summary>The mob the player has joined, if any.</summary>
		public FredMobData CurrentMob;

		public bool CurrentMobWon { get; private set; }

		/// <summary>Settles the run for the mob; with none joined, nothing changes.</summary>
		public void EndRun(int score)
		{
			if (CurrentMob == null)
				return;
			CurrentMobWon = score >= CurrentMob.Objective;
			if (CurrentMobWon)
				CurrentMob.QualifCurrent++;
		}
	}
}

namespace GUI3D
{
	/// <summary>
	/// The run: its rider, reviving it and ending the run. A run starts with the scene, and every
	/// run counts as a play.
	/// </summary>
	public class GameLogic : MonoBehaviorSingleton<GameLogic>
	{
		public Avatar Avatar;

		protected override void Initialize()
		{
			Reset();
		}

		/// <summary>Starts a new run.</summary>
		public void Reset()
		{
			Avatar = new Avatar();
			ConfigParams.Instance.PlaysCount++;
		}

		/// <summary>
		/// Revives the rider and goes on with the run. A revive paid by a rewarded video is free;
		/// any other costs its gems when the player holds them.
		/// </summary>
		public void Resurrect()
		{
			var data = GameDataBase<GameData>.Instance;
			var cost = Avatar.inventory.GetResurrectCost();
			if (!VideoAdManager.Rewarding && data.PlayerHardCash >= cost)
				data.PlayerHardCash -= cost;
			Avatar.inventory.resurrects++;
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoHud");
		}

		/// <summary>
		/// Ends the run: banks what it collected, keeps a new highscore, settles the missions and
		/// the mob, and goes on to the results.
		/// </summary>
		public void EndGameNoResurrect()
		{
			var data = GameDataBase<GameData>.Instance;
			data.PlayerHardCash += Avatar.flags.collectedBucks;
			data.PlayerSoftCash += Avatar.flags.collectedCoins;
			if (Avatar.score.Score > data.Highscore)
				data.Highscore = Avatar.score.Score;
			MonoBehaviorSingleton<MissionsManager>.Instance.CheckMissions(Avatar);
			MonoBehaviorSingleton<MobMissionManager>.Instance.EndRun(Avatar.score.Score);
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext");
		}
	}
}

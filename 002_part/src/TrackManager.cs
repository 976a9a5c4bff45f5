namespace GUI3D
{
	/// <summary>
	/// The track of a run: it opens with the tutorial when the run was started with it.
	/// </summary>
	public class TrackManager : MonoBehaviorSingleton<TrackManager>
	{
		public bool TutorialActive { get; private set; }

		protected override void Initialize()
		{
			TutorialActive = LevelStartPreferences.StartTutorial;
		}
	}
}

using System;

namespace BravomexFB
{
	/// <summary>
	/// A popup offered between screens when its evaluator holds, within its limits: at most
	/// maxPerSession times a session and maxPerDay times a day (0 for no limit), playsBetween runs
	/// apart, not before minPlays runs, only after the incentive requiredShownId has been shown,
	/// and just once ever when showOnce.
	/// </summary>
	public class Incentive
	{
		public readonly string Id;
		public readonly string RequiredShownId;
		public readonly int Priority;
		public readonly int MaxPerSession;
		public readonly int MaxPerDay;
		public readonly int PlaysBetween;
		public readonly string PopupName;
		public readonly string Title;
		public readonly string Text;
		public readonly int MinPlays;
		public readonly bool Enabled;
		public readonly IncentiveEvaluator Evaluator;
		public readonly object[] PopupParams;
		public readonly bool ShowOnce;

		public Incentive(string id, string requiredShownId, int priority, int maxPerSession, int maxPerDay, int playsBetween,
			string popupName, string title, string text, int minPlays, bool enabled, IncentiveEvaluator evaluator,
			object[] popupParams = null, string transitionToExecute = null, Action<bool> transitionEndCallback = null, bool showOnce = false)
		{
			Id = id;
			RequiredShownId = requiredShownId;
			Priority = priority;
			MaxPerSession = maxPerSession;
			MaxPerDay = maxPerDay;
			PlaysBetween = playsBetween;
			PopupName = popupName;
			Title = title;
			Text = text;
			MinPlays = minPlays;
			Enabled = enabled;
			Evaluator = evaluator;
			PopupParams = popupParams;
			TransitionToExecute = transitionToExecute;
			TransitionEndCallback = transitionEndCallback;
			ShowOnce = showOnce;
		}

		public string TransitionToExecute { get; private set; }

		public Action<bool> TransitionEndCallback { get; private set; }
	}
}

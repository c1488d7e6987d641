using UnityEngine;

public class RatingAgent {
	
	public delegate void RatingEvent();
	public static event RatingEvent OnRated;
	
	// Runs on the first use of RatingAgent, e.g. when a listener subscribes to OnRated.
	static RatingAgent () {
		EtceteraManager.alertButtonClickedEvent += alertButtonClicked;
	}
	
	// "Rate" is the review prompt's button that opens the store's review page.
	private static void alertButtonClicked (string button) {
		if(button == "Rate" && OnRated != null)
			OnRated();
	}
}

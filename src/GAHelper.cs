/*
 * Static wrappers that forward analytics events and timings to the GoogleAnalyticsV4 singleton.
 * Each event overload also writes a line to the Unity console. The overloads differ only in which
 * event fields they fill, and they send a single space where an action or label is not given.
 */
using UnityEngine;

public class GAHelper : MonoBehaviour {
	/// <summary>
	/// Every method here dereferences GoogleAnalyticsV4.instance, so the singleton must exist
	/// before any call.
	/// </summary>
	public static void StartSession() {

		GoogleAnalyticsV4.instance.StartSession();

	}

	public static void LogEvent(string eventCategory) {

		GoogleAnalyticsV4.instance.LogEvent(new EventHitBuilder()
			.SetEventCategory(eventCategory)
			.SetEventAction(" "));

		Debug.Log(string.Format("GA - {0}", eventCategory));

	}

	public static void LogEvent(string eventCategory, string eventAction) {

		GoogleAnalyticsV4.instance.LogEvent(new EventHitBuilder()
			.SetEventCategory(eventCategory)
			.SetEventAction(eventAction)
			);

		Debug.Log(string.Format("GA - {0} - {1}", eventCategory, eventAction));

	}

	public static void LogEvent(string eventCategory, string eventAction, string eventLabel) {

		GoogleAnalyticsV4.instance.LogEvent(new EventHitBuilder()
			.SetEventCategory(eventCategory)
			.SetEventAction (eventAction)
			.SetEventLabel(eventLabel)
			);

		Debug.Log(string.Format("GA - {0} - {1} - {2}", eventCategory, eventAction, eventLabel));
	}

	/// <summary>
	/// This overload fills both the action and the label with a space. Its console line shows the
	/// value where the others show the action.
	/// </summary>
	public static void LogEvent(string eventCategory, long eventValue) {

		GoogleAnalyticsV4.instance.LogEvent(new EventHitBuilder()
			.SetEventCategory(eventCategory)
			.SetEventAction(" ")
			.SetEventLabel(" ")
			.SetEventValue(eventValue));

		Debug.Log(string.Format("GA - {0} - {1}", eventCategory, eventValue));

	}

	/// <summary>
	/// Unlike the event overloads, this one writes nothing to the console.
	/// </summary>
	public static void LogTiming(string category, long time, string eventAction, string eventLabel) {
		
		GoogleAnalyticsV4.instance.LogTiming(category, time, eventAction, eventLabel);

	}
}

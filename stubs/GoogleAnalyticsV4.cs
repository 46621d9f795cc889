// Stand-in for the Google Analytics plug-in and its server: no hit leaves the machine. Each hit is
// printed as it would be sent, with the fields that the caller set and their values.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {

	public static GoogleAnalyticsV4 instance;

	void Awake () {
		instance = this;
	}

	public void StartSession () {
		Send ("session", new List<string> { "control=\"start\"" });
	}

	public void LogEvent (EventHitBuilder builder) {
		Send ("event", builder.fields);
	}

	public void LogTiming (string category, long time, string name, string label) {
		EventHitBuilder timing = new EventHitBuilder ().Set ("category", category).Set ("time", time)
			.Set ("name", name).Set ("label", label);
		Send ("timing", timing.fields);
	}

	private static void Send (string hitType, List<string> fields) {
		Console.WriteLine ("GA hit " + hitType + " " + string.Join (" ", fields));
	}
}

public class EventHitBuilder {

	internal readonly List<string> fields = new List<string> ();

	internal EventHitBuilder Set (string field, object value) {
		fields.Add (field + "=\"" + value + "\"");
		return this;
	}

	public EventHitBuilder SetEventCategory (string eventCategory) {
		return Set ("category", eventCategory);
	}

	public EventHitBuilder SetEventAction (string eventAction) {
		return Set ("action", eventAction);
	}

	public EventHitBuilder SetEventLabel (string eventLabel) {
		return Set ("label", eventLabel);
	}

	public EventHitBuilder SetEventValue (long eventValue) {
		return Set ("value", eventValue);
	}
}

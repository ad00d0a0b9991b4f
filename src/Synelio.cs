/*
 * Static logging wrappers that forward to Unity's Debug log only when logEnabled is true and the
 * build is a development build, so release builds print nothing.
 */
using System;
using UnityEngine;

public class Synelio {
	private static bool logEnabled = true;
	void Start () {
	
	}

	void Update () {
	
	}

	public static void Log(object message) {
		if (logEnabled)	if (Debug.isDebugBuild) Debug.Log(message);
	}
	public static void Log(object message, UnityEngine.Object context) {
		if (logEnabled) if (Debug.isDebugBuild) Debug.Log(message, context);
	}
	public static void LogWarning(object message) {
		if (logEnabled) if (Debug.isDebugBuild) Debug.LogWarning(message);
	}
	public static void LogWarning(object message, UnityEngine.Object context) {
		if (logEnabled) if (Debug.isDebugBuild) Debug.LogWarning(message, context);
	}
}

// Stand-in for the Android dialog-and-toast plug-in (the device's UI): a toast is printed and kept.
using System.Collections.Generic;
using UnityEngine;

public class AndroidDialogAndToastBinding {
	public static readonly AndroidDialogAndToastBinding instance = new AndroidDialogAndToastBinding();
	public readonly List<string> toasts = new List<string>();

	public void toastLong (string text) {
		Debug.Log("toast: " + text);
		toasts.Add(text);
	}
}

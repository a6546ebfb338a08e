// Stand-in for the Unity engine's Application, Handheld (the device's activity indicator) and Texture2D:
// levels load and screenshots are written at the end of PlayerLoop's frame; a screenshot is a blank PNG of
// the screen's size (nothing is drawn). PNG files are written with the BigGustave package. Not Unity.
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine {
	public static class Application {
		public static readonly List<string> openedURLs = new List<string>();
		public static int loadedLevel { get; internal set; }

		public static string dataPath { get { return folder("Assets"); } }
		public static string persistentDataPath { get { return folder("persistent"); } }

		static string folder (string name) {
			return Directory.CreateDirectory(Path.Combine(Directory.GetCurrentDirectory(), name)).FullName;
		}

		/// <summary>
		/// At the end of the frame the scene's objects are gone and the level is loaded.
		/// </summary>
		public static void LoadLevel (int index) {
			PlayerLoop.levelToLoad = index;
		}

		/// <summary>
		/// Written at the end of the frame, relative to the working folder.
		/// </summary>
		public static void CaptureScreenshot (string filename) {
			PlayerLoop.captures.Add(filename);
		}

		public static void OpenURL (string url) {
			Debug.Log("OpenURL " + url);
			openedURLs.Add(url);
		}
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld {
		public static bool activityIndicatorRunning { get; private set; }
		public static AndroidActivityIndicatorStyle activityIndicatorStyle { get; private set; }

		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style) {
			activityIndicatorStyle = style;
		}

		public static void StartActivityIndicator () {
			activityIndicatorRunning = true;
		}

		public static void StopActivityIndicator () {
			activityIndicatorRunning = false;
		}
	}

	public enum TextureFormat { RGB24 = 3 }

	/// <summary>
	/// Pixels are kept as BGRA bytes, top row first.
	/// </summary>
	public class Texture2D : Object {
		public int width { get; private set; }
		public int height { get; private set; }
		byte[] pixels;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 4];
		}

		/// <summary>
		/// The screen is blank, so its pixels stay blank. As in Unity, reading the screen outside the end of
		/// the frame is an error.
		/// </summary>
		public void ReadPixels (Rect source, int destX, int destY) {
			if (!PlayerLoop.endOfFrame) {
				Debug.LogError("ReadPixels was called to read pixels from system frame buffer, while not inside drawing frame.");
			}
		}

		public byte[] EncodeToPNG () {
			return PngBuilder.FromBgra32Pixels(pixels, width, height, false).Save();
		}
	}
}

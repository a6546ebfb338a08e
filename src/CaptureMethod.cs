/// <summary>
/// How GetScreenshot takes the picture of the screen.
/// </summary>
public enum CaptureMethod {
	AppCapture_Synch
}

// Stand-in for the native share plug-in (class NativeShare). There is no share sheet here: the
// text to share is printed.
public class NativeShare : UnityEngine.MonoBehaviour
{
	public void ShareScreenshotWithText (string text) => UnityEngine.Debug.Log ("Share: " + text);
}

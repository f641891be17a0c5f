/*
 * A test harness that logs the touch count every frame and draws four IMGUI buttons, each calling
 * a Platform method to show or hide the feature view or the small full-screen view.
 */
using UnityEngine;
public class TestPlatform : MonoBehaviour
{
    public void Update() {
        Debug.Log("==== " + Input.touchCount);
    }

    void OnGUI() {
        // Font size and button rectangles scale with the screen: text is 5% of screen height, and
        // each button is 80% wide and 10% tall, stacked 12.5% apart from 5% down.
        GUI.skin.button.fontSize = (int)(0.05f * Screen.height);

        Rect rect = new Rect(0.1f * Screen.width, 0.05f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
        if (GUI.Button(rect, "Show FeatureView")) {
            Platform.ShowFeatureView();
        }

        Rect rect2 = new Rect(0.1f * Screen.width, 0.175f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
        if (GUI.Button(rect2, "Hide FeatureView")) {
            Platform.HideFeatureView();
        }

        Rect rect3 = new Rect(0.1f * Screen.width, 0.3f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
        if (GUI.Button(rect3, "Show FulllScreenView")) {
            Platform.ShowFullScreenSmall();
        }

        Rect rect4 = new Rect(0.1f * Screen.width, 0.425f * Screen.height, 0.8f * Screen.width, 0.1f * Screen.height);
        if (GUI.Button(rect4, "Hide FulllScreenView")) {
            Platform.HideFullScreenSmall();
        }
    }
}

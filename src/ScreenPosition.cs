using UnityEngine;

public class ScreenPosition : MonoBehaviour {

	/// <summary>
	/// Viewport position: (0, 0) is the bottom left of the screen, (1, 1) the top right.
	/// </summary>
	public Vector2 screenPos;

	public void UpdateScreenPosition() {
		Vector2 pos = screenPos;
		if (OverscanManager.Instance != null) {
			pos = OverscanManager.Instance.Convert(pos);
		}
		Vector3 worldPos = Camera.main.ViewportToWorldPoint(pos);
		worldPos.z = 0f;
		transform.position = worldPos;
	}
}

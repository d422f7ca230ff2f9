// Stand-ins for EasyTouch's on-screen controls (EasyJoystick, EasyButton), TextMeshPro's text and the
// CharacterController2D library: plain state, and a move that stops at the solid colliders on its platform layers.
using UnityEngine;

public class EasyJoystick : MonoBehaviour { }

public class EasyButton : MonoBehaviour
{
	public enum ButtonState { Down, Press, Up, None }
	public ButtonState buttonState = ButtonState.None;
}

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour { public string text = ""; }
}

public class CharacterController2D : MonoBehaviour
{
	public LayerMask platformMask = -1;
	public Vector3 velocity;
	const float skin = 0.01f;

	/// <summary>Moves along x, then y, stopping short of the solid colliders on platformMask.</summary>
	public void move(Vector3 delta)
	{
		Collider2D own = GetComponent<Collider2D>();
		Vector3 start = transform.position;
		if (own != null)
		{
			delta.x = Sweep(own, new Vector2(delta.x, 0), delta.x);
			transform.position = start + new Vector3(delta.x, 0);
			delta.y = Sweep(own, new Vector2(0, delta.y), delta.y);
		}
		transform.position = start + new Vector3(delta.x, delta.y);
		if (Time.deltaTime > 0) velocity = delta / Time.deltaTime;
	}

	float Sweep(Collider2D own, Vector2 dir, float amount)
	{
		if (amount == 0) return 0;
		Bounds b = own.bounds;
		float sign = Mathf.Sign(amount), allowed = Mathf.Abs(amount);
		Vector2 side = dir.x != 0 ? new Vector2(0, b.extents.y - skin) : new Vector2(b.extents.x - skin, 0);
		Vector2 edge = (Vector2)b.center + (dir.x != 0 ? new Vector2(sign * b.extents.x, 0) : new Vector2(0, sign * b.extents.y));
		foreach (Vector2 o in new[] { edge - side, edge, edge + side })
		{
			RaycastHit2D hit = Physics2D.Raycast(o, dir.normalized, allowed + skin, platformMask);
			if (hit && hit.collider != own) allowed = Mathf.Max(0, Mathf.Min(allowed, hit.distance - skin));
		}
		return sign * allowed;
	}
}

using UnityEngine;

/// <summary>
/// On the Main Wheel: holds it still where it came to rest until its segment is read, so it does
/// not drift under the pointer.
/// </summary>
public class FreezeWheel : MonoBehaviour {

	void Update () {
		if (!Pointer.spinning && !Pointer.hasRead && !Pointer.firstSpin) {
			SetFreezeWheel(true);
		}
	}

	public void SetFreezeWheel (bool freeze) {
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		body.freezeRotation = freeze;
		if (freeze) {
			body.angularVelocity = 0;
		}
	}
}

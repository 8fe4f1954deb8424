using UnityEngine;

/// <summary>
/// The wheel's animations: the move back after a segment is read, and the jackpot effect.
/// </summary>
public class Wheel : MonoBehaviour {

	public Pointer pointer;
	public GameObject jackpotEffect;
	private Animator animator;

	void Awake () {
		animator = GetComponent<Animator>();
	}

	public void TriggerJackpot () {
		if (jackpotEffect != null) {
			jackpotEffect.SetActive(true);
		}
	}

	/// <summary>
	/// Pointer calls this every physics frame while it rests on a segment; only the first call of
	/// a spin moves the wheel back and hands the turn on.
	/// </summary>
	public void MoveWheelBack () {
		if (Pointer.hasRead) {
			return;
		}
		animator.SetBool("Move", true);
		animator.Play("MoveBack");
		pointer.HasReadAndAfterTurn();
	}

	public void CheckAnimState () {
		if (animator.GetCurrentAnimatorStateInfo(0).IsName("MoveBack")) {
			animator.SetBool("Move", false);
			animator.Play("New State");
		}
	}
}

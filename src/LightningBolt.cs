using UnityEngine;

// The bolt that a Drawn-Up mark throws to the mark before it. It keeps the transform it is aimed at;
// drawing the bolt is the renderer's work.
public class LightningBolt : MonoBehaviour {
	[HideInInspector]
	public Transform target;

	/// <summary>
	/// Each call replaces the earlier target; the bolt holds one at a time.
	/// </summary>
	public void OnEmitter(Transform tf) {
		target = tf;
	}
}

/*
 * Shows the Range radius as a red wire sphere while selected in the editor.
 */
using UnityEngine;
public class RangeFinder : MonoBehaviour {
	public int Range;

	public void OnDrawGizmosSelected() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, Range);
	}
}

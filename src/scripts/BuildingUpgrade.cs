using UnityEngine;

public class BuildingUpgrade : MonoBehaviour
{
		/// <summary>
		/// Does nothing here unless a subclass overrides it.
		/// </summary>
		public virtual void OnUpgrade (BaseBuilding target, int Rank) {
		
		}
	
		public virtual void OnUpgrade (BaseBuilding target)
		{
			// Removes the whole GameObject this component is on, not just this component.
			Destroy (gameObject);
		}
}

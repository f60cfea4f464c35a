using UnityEngine;

public class Keep : BaseBuilding 
{
	public Keep()
		: base()
	{
	}
}

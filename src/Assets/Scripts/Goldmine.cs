using UnityEngine;

public class Goldmine : BaseBuilding 
{
	public Goldmine()
		: base()
	{
	}
}

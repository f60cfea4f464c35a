/*
 * A building component that adds nothing to BaseBuilding's income logic.
 */
using UnityEngine;

public class Goldmine : BaseBuilding 
{
}

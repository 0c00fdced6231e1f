/*
 * Build object behavior type that adds no members of its own.
 */
using UnityEngine;


public class ProductionObjectBehavior : IBuildObjectBehavior
{
}

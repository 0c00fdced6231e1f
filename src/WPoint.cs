/*
 * Holds a mutable pair of float coordinates set by its constructor.
 */
using UnityEngine;

public class WPoint
{
    public float X;
    public float Y;



 
      public WPoint(float X, float Y)
      {
        this.X = X;
        this.Y = Y;
 

}
}

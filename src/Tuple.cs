/*
 * Serializable mutable pair with field-wise equality. Equals compares through the default equality
 * comparers of T1 and T2. The == operator handles null references first, then calls Equals on a's
 * fields. GetHashCode combines the two field hashes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Tuple<T1, T2>
{
  public T1 first;
  public T2 second;
  
  public Tuple(T1 first, T2 second)
  {
    this.first = first;
    this.second = second;
  }
  
  public override string ToString()
  {
    return string.Format("<{0}, {1}>", first, second);
  }
  
  /// <summary>
  /// Two null references are equal; one null and one non-null are not.
  /// </summary>
  public static bool operator == (Tuple<T1, T2> a, Tuple<T1, T2> b)
  {
    if (System.Object.ReferenceEquals(a, null) && !System.Object.ReferenceEquals(b, null))
      return false;
    
    if (!System.Object.ReferenceEquals(a, null) && System.Object.ReferenceEquals(b, null))
      return false;
    
    if (System.Object.ReferenceEquals(a, null) && System.Object.ReferenceEquals(b, null))
      return true;

    // Return true if the fields match:
    return a.first.Equals(b.first) && a.second.Equals(b.second);
  }

  public static bool operator != (Tuple<T1, T2> a, Tuple<T1, T2> b)
  {
    return !(a == b);
  }

  static readonly IEqualityComparer Item1Comparer = EqualityComparer<T1>.Default;
  static readonly IEqualityComparer Item2Comparer = EqualityComparer<T2>.Default;
  
  /// <summary>
  /// Multiply-and-add hashing: with field hashes 1 and 2 the result is (17*23+1)*23+2 = 9018.
  /// </summary>
  public override int GetHashCode()
  {
    int hash = 17;
    hash = hash * 23 + first.GetHashCode();
    hash = hash * 23 + second.GetHashCode();
    return hash;
  }
  
  /// <summary>
  /// A null argument or one that is not a tuple of the same types yields false.
  /// </summary>
  public override bool Equals(object obj)
  {
    Tuple<T1, T2> that = obj as Tuple<T1, T2>;
    if (object.ReferenceEquals(that, null))
      return false;
    return 
            Item1Comparer.Equals(this.first, that.first) 
         && Item2Comparer.Equals(this.second, that.second);
  }
  
  private static bool IsNull(object obj)
  {
    return object.ReferenceEquals(obj, null);
  }
}

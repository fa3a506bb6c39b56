/*
 * Implementers expose one read-only bool property, isSingletonObject.
 */
using UnityEngine;

internal interface ISingletonMonoBehaviour
{
  bool isSingletonObject { get; }
}

/*
 * Empty concrete subclass that lets the abstract base be attached.
 */
using UnityEngine;

public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
{
}

/*
 * Attachable subclass of its abstract base; Unity adds the required QCARBehaviour.
 */
using UnityEngine;

[RequireComponent(typeof(QCARBehaviour))]
public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
{
}

/*
 * Abstract Unity component contract for view handlers: close and about-page events, plus bind,
 * unbind, refresh, autofocus and reset hooks that subclasses must supply.
 */
using System;
using UnityEngine;

public abstract class UIEventHandler : MonoBehaviour
{
	#region Abstract Methods

	public abstract event Action CloseView;
    public abstract event Action GoToAboutPage;

    public abstract void Bind();

    public abstract void UnBind();

    public abstract void UpdateView(bool tf);

    public abstract void TriggerAutoFocus();

    public abstract void SetToDefault(bool tf);

    #endregion
}

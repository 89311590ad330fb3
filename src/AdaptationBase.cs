/*
 * Base for components that react to screen resizes. Awake subscribes the subclass's OnScreenResize
 * to the manager's event and OnDestroy removes it, so overrides of either must call base.
 */
using UnityEngine;

public abstract class AdaptationBase : MonoBehaviour {

    #region Override


    #endregion

    #region Abstract
    protected abstract void OnScreenResize();
    #endregion

    #region Unity function
    protected virtual void Awake() {
        AdaptationManager.Instance.onScreenResize += OnScreenResize;
    }
    protected virtual void OnDestroy() {
        AdaptationManager.Instance.onScreenResize -= OnScreenResize;
    }


    #endregion

    #region Public Function


    #endregion

    #region Private function


    #endregion
}

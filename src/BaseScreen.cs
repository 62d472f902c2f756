using UnityEngine;
using UnityEngine.Events;

public class BaseScreen : MonoBehaviour
{
    public UnityEvent OnFinishTransitionIn = new UnityEvent();

    public bool IsActive
    {
        get { return gameObject.activeSelf; }
    }

    /// <summary>
    /// There is no transition animation, so the screen has finished showing at once.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
        OnFinishTransitionIn.Invoke();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// Base of the scene controllers: the controller is the view, and its presenter is created in Awake
/// and gets the controller's Awake, Start, Update and OnDestroy. Subclasses that override them must
/// call the base method.
/// </summary>
public abstract class MvpMonoBehaviour<P, V> : MonoBehaviour where P : MvpPresenter<V>, new() where V : class
{
    protected P presenter;

    /// <summary>
    /// Null until Awake has run.
    /// </summary>
    public P Presenter
    {
        get { return presenter; }
    }

    /// <summary>
    /// The subclass must implement V; the cast fails loudly otherwise.
    /// </summary>
    public virtual void Awake()
    {
        presenter = new P();
        presenter.setView((V)(object)this);
        presenter.Awake();
    }

    public virtual void Start()
    {
        presenter.Start();
    }

    public virtual void Update()
    {
        presenter.Update();
    }

    /// <summary>
    /// The view is taken from the presenter after its OnDestroy, so callbacks that arrive later
    /// (cloud, store) find getView() null.
    /// </summary>
    public virtual void OnDestroy()
    {
        presenter.OnDestroy();
        presenter.setView(null);
    }

    public abstract MonoBehaviour MonoBehaviour();
}

/// <summary>
/// Base of the presenters: holds the view its MvpMonoBehaviour hands over and receives that
/// behaviour's life-cycle calls. The view is null before Awake and after OnDestroy.
/// </summary>
public abstract class MvpPresenter<V> where V : class
{
    private V view;

    public V getView()
    {
        return view;
    }

    /// <summary>
    /// Called by the MvpMonoBehaviour: with itself before Awake, with null after OnDestroy.
    /// </summary>
    public void setView(V view)
    {
        this.view = view;
    }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnDestroy()
    {
    }
}

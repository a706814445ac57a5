/*
 * Gives each subclass one static Instance. Awake registers the component and replaces any earlier
 * one, and OnDestroy clears the registration only if it still points to this component. Subclasses
 * that override Awake or OnDestroy must call the base versions.
 */
using UnityEngine;

public abstract class SingletonComponent<T> : SingletonComponent where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            return instance;
        }
    }

    public override void Setup()
    {
        if (instance != this)
        {
            instance = this as T;
        }
    }

    public override void Clear()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}

public abstract class SingletonComponent : MonoBehaviour
{
    public abstract void Setup();
    public abstract void Clear();

    protected virtual void Awake()
    {
        Setup();
    }

    protected virtual void OnDestroy()
    {
        Clear();
    }
}

/*
 * Base for containers that implement Load and track a name and an init flag.
 */
using UnityEngine;


public abstract class BaseSOContainer
{
    protected string contentName;
    protected bool init = false;

    public abstract void Load();
}

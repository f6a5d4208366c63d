/// <summary>
/// Names Unity's three per-frame update callbacks.
/// </summary>
public enum UpdateType
{
    Update,
    FixedUpdate,
    LateUpdate,
}

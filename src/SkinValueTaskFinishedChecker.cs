/// <summary>
/// Picks skins whose score target is met but that were never tried.
/// </summary>
public static class SkinValueTaskFinishedChecker
{
    public static SkinItem[] GetValueTaskFinishedSkins(SkinItem[] items)
    {
        return System.Array.FindAll(items, x => x.IsUnlocked && !x.IsTried);
    }
}

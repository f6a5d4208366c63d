/// <summary>
/// A start and end pair of floats that Unity serializes inline.
/// </summary>
[System.Serializable]
public class RangeFloatSerializable
{
    public float start;
    public float end;
}

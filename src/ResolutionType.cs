/// <summary>
/// Holds a width and height pair that Unity can serialize in inspector fields.
/// </summary>
[System.Serializable]
public class ResolutionType
{
	public int width;
	public int height;
}

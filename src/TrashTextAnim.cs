/// <summary>
/// Empty subclass, so GarbageCell can find the bin's penalty text by type.
/// </summary>
public class TrashTextAnim : CopyTextAnim
{
}

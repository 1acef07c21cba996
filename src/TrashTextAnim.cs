/// <summary>
/// The penalty text next to the bin: the rise-and-fade text of CopyTextAnim under the name
/// GarbageCell looks it up by.
/// </summary>
public class TrashTextAnim : CopyTextAnim
{
}

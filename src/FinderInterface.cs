/// <summary>
/// Told by Marker when its marker is found or lost; the components of a model, such as VideoBehaviour,
/// implement it.
/// </summary>
public interface FinderInterface
{
    void OnFind();
    void OnLost();
}

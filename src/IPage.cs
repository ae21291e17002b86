/// <summary>
/// A page that GameManager.PageMap holds by Name and shows or hides.
/// </summary>
public interface IPage
{
    string Name { get; }

    void Show();

    void Hide();
}

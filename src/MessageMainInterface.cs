/// <summary>
/// What the chat panel calls on its listener.
/// </summary>
public interface MessageMainInterface
{
    void SendMessage(string message);

    void ChangeTabChat(int indexTabChat);

    void SendHeroPrivateMessage(string heroname, string message);
}

/// <summary>
/// One chat line: the sender's name, the text and its colour code (eight hex digits).
/// </summary>
public class ChatMessage
{
    public string heroname;
    public string message;
    public string colorcode;
}

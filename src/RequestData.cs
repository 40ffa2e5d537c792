/// <summary>
/// One request: its ID, the sender's ID and name, and the AskingFor text.
/// </summary>
public class RequestData {
	public string RequestID;
	public string SenderID;
	public string SenderName;
	public string AskingFor;
}

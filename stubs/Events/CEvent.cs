// Stand-in for the event plugin's CEvent, the payload type that IDispatcher's handlers take.
public class CEvent {
}

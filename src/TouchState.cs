/// <summary>
/// Touch gesture kinds: a tap, four swipe directions, and hold.
/// </summary>
public enum TouchState : int
{
	Tap = 0,
	SwipeLeft = 1,
	SwipeRight = 2,
	SwipeUp = 3,
	SwipeDown = 4,
	Hold = 5
}

/*
 * Callbacks for a Tapjoy event's lifecycle: sending succeeded or failed, content ready with a
 * status code, content appearing or disappearing, and action requests.
 */
using UnityEngine;

public interface ITapjoyEvent
{
	void SendEventSucceeded (TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	void SendEventFailed    (TapjoyEvent tapjoyEvent, string error);
	void ContentIsReady     (TapjoyEvent tapjoyEvent, int status);
	void ContentDidAppear   (TapjoyEvent tapjoyEvent);
	void ContentDidDisappear(TapjoyEvent tapjoyEvent);
	void DidRequestAction   (TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);
}

// Stand-in for the native pop-up plug-in (MobileNativeDialog, MobileNativeMessage, CEvent and its event
// dispatcher). A dialog prints itself and stays open until the player answers it; the answer is
// dispatched as "complete" with MNDialogResult.YES or NO. A message only prints itself.
using System;
using System.Collections.Generic;

public class CEvent
{
	public IDispatcher dispatcher;
	public object data;
	
	public CEvent(IDispatcher dispatcher, object data)
	{
		this.dispatcher = dispatcher;
		this.data = data;
	}
}

public class EventDispatcher : IDispatcher
{
	private Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();
	
	private void Add(string eventName, Delegate handler)
	{
		if (!listeners.ContainsKey(eventName))
			listeners[eventName] = new List<Delegate>();
		listeners[eventName].Add(handler);
	}
	
	private void Remove(string eventName, Delegate handler)
	{
		if (listeners.ContainsKey(eventName))
			listeners[eventName].Remove(handler);
	}
	
	public void addEventListener(string eventName, EventHandlerFunction handler) { Add(eventName, handler); }
	public void addEventListener(int eventID, EventHandlerFunction handler) { Add(eventID.ToString(), handler); }
	public void addEventListener(string eventName, DataEventHandlerFunction handler) { Add(eventName, handler); }
	public void addEventListener(int eventID, DataEventHandlerFunction handler) { Add(eventID.ToString(), handler); }
	
	public void removeEventListener(string eventName, EventHandlerFunction handler) { Remove(eventName, handler); }
	public void removeEventListener(int eventID, EventHandlerFunction handler) { Remove(eventID.ToString(), handler); }
	public void removeEventListener(string eventName, DataEventHandlerFunction handler) { Remove(eventName, handler); }
	public void removeEventListener(int eventID, DataEventHandlerFunction handler) { Remove(eventID.ToString(), handler); }
	
	public void dispatchEvent(int eventID) { dispatch(eventID.ToString(), null); }
	public void dispatchEvent(int eventID, object data) { dispatch(eventID.ToString(), data); }
	public void dispatchEvent(string eventName) { dispatch(eventName, null); }
	public void dispatchEvent(string eventName, object data) { dispatch(eventName, data); }
	
	public void dispatch(int eventID) { dispatch(eventID.ToString(), null); }
	public void dispatch(int eventID, object data) { dispatch(eventID.ToString(), data); }
	public void dispatch(string eventName) { dispatch(eventName, null); }
	
	public void dispatch(string eventName, object data)
	{
		if (!listeners.ContainsKey(eventName))
			return;
		foreach (Delegate handler in listeners[eventName].ToArray())
		{
			if (handler is DataEventHandlerFunction)
				((DataEventHandlerFunction)handler)(new CEvent(this, data));
			else
				((EventHandlerFunction)handler)();
		}
	}
	
	public void clearEvents()
	{
		listeners.Clear();
	}
}

public class MobileNativeDialog : EventDispatcher
{
	private static List<MobileNativeDialog> open = new List<MobileNativeDialog>();
	
	public MobileNativeDialog(string title, string message) : this(title, message, "Cancel", "Ok")
	{
	}
	
	public MobileNativeDialog(string title, string message, string no, string yes)
	{
		Console.WriteLine("[Dialog] " + title + " | " + message + " | no: " + no + " | yes: " + yes);
		open.Add(this);
	}
	
	// Answers the newest open dialog; false when none is open.
	public static bool Answer(bool yes)
	{
		if (open.Count == 0)
			return false;
		MobileNativeDialog dialog = open[open.Count - 1];
		open.Remove(dialog);
		dialog.dispatch("complete", yes ? MNDialogResult.YES : MNDialogResult.NO);
		return true;
	}
}

public class MobileNativeMessage
{
	public MobileNativeMessage(string title, string message)
	{
		Console.WriteLine("[Message] " + title + " | " + message);
	}
}

using UnityEngine;

/// <summary>
/// Console Pro API to provide extra functionality in the Unity Editor Console window
/// </summary>
public static class ConsoleProDebug
{
	/// <summary>
	/// Clears the console
	/// Call this on a new startup to remove clutter from previous logs.
	/// </summary>
	public static void Clear()
	{
	}

	/// <summary>
	/// Log text with a specific filter tag.
	/// </summary>
	/// <param name="inLog">The log text to display.</param>
	/// <param name="inFilterName">The name of the filter.</param>
	/// <remarks>
	/// Uses a Hashtag specific to the filter specified. Used to split output of debug into separate filters:
	/// e.g logToFilter("Hello World", "AI_Debug");
	/// logToFilter("An error occuring in the AI handler", "AI_Error");
	/// Then some filters can be setup, one filter collecting all "AI_" filters together, and one on all "_Debug" filters.
	/// </remarks>
	public static void LogToFilter(string inLog, string inFilterName)
	{
		// The appended CPAPI line tags the message with the filter name for Console Pro.
		Debug.Log(inLog + "\nCPAPI:{\"cmd\":\"Filter\" \"name\":\"" + inFilterName + "\"}");
	}

	/// <summary>
	/// Watch the specified variable, updated live everytime it is logged
	/// </summary>
	/// <param name="inName">Name of the variable</param>
	/// <param name="inValue">Value of the variable</param>
	/// <remarks>
	/// You can use this to visualize current state!  Its lightweight and low on overhead, and the message will be overwritten in place every time log is called, so it will always display the most recent value.
	/// </remarks>
	public static void Watch(string inName, string inValue)
	{
		// The watch name is both logged and used as the key, so messages with the same name
		// replace each other.
		Debug.Log(inName + " : " + inValue + "\nCPAPI:{\"cmd\":\"Watch\" \"name\":\"" + inName + "\"}");
	}
}

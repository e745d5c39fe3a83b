// Stand-in for the Unity engine: what a coroutine can yield (null for the next frame, the waits
// below, a Coroutine, a WWW, an AsyncOperation). The player loop in Engine.cs resumes them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	// Game time: scaled by Time.timeScale.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		public float waitTime;

		public WaitForSecondsRealtime(float time)
		{
			waitTime = time;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// A running coroutine; yielding it waits until it ends.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		// Set when started by name (StopCoroutine(string) stops those).
		internal string methodName;
		internal bool done;
		internal object wait;
		internal int resumeFrame;
		internal double resumeAt;
		internal List<Coroutine> waiters = new List<Coroutine>();

		internal Coroutine()
		{
		}
	}
}

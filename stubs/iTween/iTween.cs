// Stand-in for iTween: counts the tweens (iTweenEvents) running on an object.
using UnityEngine;

public class iTween
{
	public static int Count(GameObject target)
	{
		int count = 0;
		foreach (iTweenEvent e in target.GetComponents<iTweenEvent>())
		{
			if (e.running) count++;
		}
		return count;
	}
}

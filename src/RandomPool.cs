using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws the numbers from start up to (not including) count in random order, each once; -1 when all are drawn.
/// </summary>
public class RandomPool {

	private List<int> left = new List<int>();

	public RandomPool(int count) : this(count, 0) {
	}

	public RandomPool(int count, int start) {
		for(int i = start; i < count; i++)
			left.Add(i);
	}

	public int GetRandomNumber() {
		if(left.Count == 0)
			return -1;
		int index = Random.Range(0, left.Count);
		int number = left[index];
		left.RemoveAt(index);
		return number;
	}
}

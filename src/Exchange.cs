using UnityEngine;

public class Exchange {
	//0 classic 1 arcade 2 time
	public static int nextMode = -1;
	/// <summary>
	/// Counts result panels shown; both panels reset it after 3.
	/// </summary>
	public static int gameCount;
}  

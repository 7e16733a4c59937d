/*
 * Holds a shared, static map from string keys to integer counts.
 */
using System.Collections.Generic;

internal class CountTable
{
	internal static Dictionary<string, int> keyCounts;
}

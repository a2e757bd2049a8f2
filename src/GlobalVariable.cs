/*
 * Keeps one shared list of strings that starts empty.
 */
using UnityEngine;
using System.Collections.Generic;
public static class GlobalVariable {
	public static List<string> productList=new List<string>();
}

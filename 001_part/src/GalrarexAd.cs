/*
 * Declares two ad functions linked from the native binary through __Internal, behind static
 * InitChartboost and ShowChartboost wrappers.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GalrarexAd {
	[DllImport("__Internal")]
	private static extern void Ad_ChartboostInit();
	
	[DllImport("__Internal")]
	private static extern void Ad_ChartboostShow();
	
	
	public GalrarexAd() {
		
	}
	
	
	public static void InitChartboost() {
	}
	
	
	public static void ShowChartboost() {
	}
}

/*
 * Samples a smooth Bézier curve through the control points by repeated linear interpolation, known
 * as de Casteljau's method.
 */
using UnityEngine;
using System.Collections.Generic;
public class Curver : MonoBehaviour 
{
	public static Vector3[] MakeSmoothCurve (Vector3[] arrayToCurve, float smoothness) 
	{
		List<Vector3> points;
		List<Vector3> curvedPoints;
		int pointsLength = 0;
		int curvedLength = 0;

		if(smoothness < 1.0f) smoothness = 1.0f;

		pointsLength = arrayToCurve.Length;

		// With 4 points and smoothness 2, curvedLength is 7, so the loop yields 8 samples at t =
		// 0, 1/7, …, 1.
		curvedLength = (pointsLength*Mathf.RoundToInt(smoothness))-1;
		curvedPoints = new List<Vector3>(curvedLength);

		float t = 0.0f;
		for(int pointInTimeOnCurve = 0; pointInTimeOnCurve < curvedLength+1; pointInTimeOnCurve++)
		{
			t = Mathf.InverseLerp(0,curvedLength,pointInTimeOnCurve);
			
			// A fresh copy is needed for each sample because the inner loops overwrite it, leaving
			// points[0] as the curve point at t.
			points = new List<Vector3>(arrayToCurve);
			
			for(int j = pointsLength-1; j > 0; j--)
			{
				for(int i = 0; i < j; i++)
				{
					points[i] = (1-t)*points[i] + t*points[i+1];
				}
			}
			
			curvedPoints.Add(points[0]);
		}
		
		return(curvedPoints.ToArray());
	}
}

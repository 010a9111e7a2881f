/*
 * Holds one level's three target points and a start text, and builds the ordered fixed list the
 * Controller steps through before random puzzles.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelData
{
	public Vector2 hexTarget;
	public Vector2 circTarget;
	public Vector2 triTarget;

	public string startText = "";

	public LevelData(Vector2 ht, Vector2 ct, Vector2 tt)
	{
		hexTarget = ht;
		circTarget = ct;
		triTarget = tt;
	}

	public static List<LevelData> Levels()
	{
		List<LevelData> levels = new List<LevelData>();
		// Four levels are built. The first three each set one shape off zero and the last sets
		// two. All values stay within the [-1,1] range the Controller setters allow.
		Vector2 ht = Vector2.zero, ct = new Vector2(0.5f, -1.0f), tt = Vector2.zero;
		levels.Add(new LevelData(ht,ct,tt));
		ht = Vector2.zero;ct = Vector2.zero;tt = new Vector2(-0.5f,-1);
		levels.Add(new LevelData(ht,ct,tt));
		ht = new Vector2(-0.75f,1);ct = Vector2.zero;tt = Vector2.zero;
		levels.Add(new LevelData(ht,ct,tt));
		ht = new Vector2(-0.25f,1);ct = new Vector2(0.75f, 0.5f);tt = Vector2.zero;
		levels.Add(new LevelData(ht,ct,tt));
		return levels;
	}
}

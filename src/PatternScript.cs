/*
 * Holds a track segment's ends; each next segment is placed at head.
 */
using UnityEngine;

public class PatternScript : MonoBehaviour 
{
	
	public Transform head;
	public Transform tail;
}

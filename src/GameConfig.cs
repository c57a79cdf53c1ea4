/*
 * ScriptableObject asset type with no fields, created from the editor's asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/gameConfig", order = 1)]
public class gameConfig : ScriptableObject
{
}

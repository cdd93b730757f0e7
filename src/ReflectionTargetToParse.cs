/*
 * Sample public int, float and bool fields for the reflection slider panel to read and edit.
 */
using UnityEngine;

public class ReflectionTargetToParse : MonoBehaviour {

    public bool boolVal;
    public int integer = 3;
    public int integer2 = 4;
    public int integer3 = 6;
    public float float1 = 0.2f;
    public float float2 = 0.5f;
    public float float3 = 0.7f;
}

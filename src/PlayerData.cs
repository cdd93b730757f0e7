/*
 * Asset holding rider tuning values: movement speeds, mesh rotation and bend settings, touch
 * speed, death spin and a death-ignore switch.
 */
using UnityEngine;

[CreateAssetMenu]
public class PlayerData : ScriptableObject
{
    public float ForwardMoveSpeed;
    public float SideMoveSpeed;
    public bool ignoreDeath;


    public float MeshRotationSpeed = 100f;
    public float MoveBendVal = 32f;
    public float meshRotationInterpol = 32f;

    public float TouchMoveSpeed = 20f;
    public float DeadSpinRotation = 1000;
}

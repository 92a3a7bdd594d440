/*
 * Targeting result callbacks: success passes an int target, failure an int error.
 */
using UnityEngine;

public interface ISelectTargetCallback 
{
    void TARGETING_SUCCESS(int target);
    void TARGETING_FAILED(int error);
}

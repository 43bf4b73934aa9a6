/*
 * Declares one parameterless Activate call that an ability type must implement.
 */
using UnityEngine;
public interface IAbility
{
    void Activate();
}

/*
 * Declares a contract requiring implementers to provide a parameterless, void Descongelar method.
 */
using UnityEngine;

public interface IDescongelable 
{
    void Descongelar();
}

/*
 * Scene triggers have a setup call and a trigger call, both parameterless.
 */
using UnityEngine;


interface ISceneTrigger
{

    void OnTrigger();

    void Setup();
}

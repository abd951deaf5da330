/*
 * Base for effects that react to the speed ratio sent by AccelerationFx.
 */
using UnityEngine;

public abstract class AccelerationFxListener : MonoBehaviour {

    public abstract void ApplyFx(float fxAmount);

}

// Stands in for FXMaker's NcParticleSystem: a marker component on effect particle objects.
using UnityEngine;

public class NcParticleSystem : MonoBehaviour
{
}

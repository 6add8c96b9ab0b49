// Stand-in for the LightShafts image-effect asset (global LightShafts); own code, written from the
// game scripts' calls. The scripts switch it on and off (.enabled) and drive the intensity of the
// Light on the same object (Tool_小路燈LightAndFlareLOD), so a Light is added with it when missing.
using UnityEngine;

[RequireComponent(typeof(Light))]
public class LightShafts : MonoBehaviour
{
}

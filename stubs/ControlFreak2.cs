// Stand-in for ControlFreak2's touch input: its virtual keys are the engine stand-in's keys.
using UnityEngine;

namespace ControlFreak2
{
	public static class CF2Input
	{
		public static bool GetKey (KeyCode key) => Input.GetKey (key);
	}
}

using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A touch button that an input button (ButtonName, "Submit" by default) presses and releases
	/// as well as the pointer. While this component is disabled the input is ignored.
	/// </summary>
	public class KeyMMTouchButton : MMTouchButton
	{
		public string ButtonName = "Submit";

		protected override void Update()
		{
			if (Input.GetButtonDown(ButtonName))
			{
				OnPointerDown(null);
			}
			if (Input.GetButtonUp(ButtonName))
			{
				OnPointerUp(null);
			}
			base.Update();
		}
	}
}

using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{	
	public class InputManager : MonoBehaviour
	{
		/// <summary>
		/// Shared through Instance and null until some InputManager's Awake has run.
		/// </summary>
		protected static InputManager _instance;

		public InputManager() { }

		public static InputManager Instance { get { return _instance; } }

		public void Awake()
		{			
			// Each Awake overwrites this, so with several InputManagers the last one to wake
			// becomes Instance.
			_instance = this;
		}

		protected virtual void Update()
		{
		}

		protected virtual void HandleKeyboard()
		{}

		/// <summary>
		/// Empty here; subclasses can override these virtual hooks.
		/// </summary>
		public virtual void MainActionButtonDown()
		{}

		public virtual void MainActionButtonUp()
		{}

		public virtual void MainActionButtonPressed()
		{}		
	}
}

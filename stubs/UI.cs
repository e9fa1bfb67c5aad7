// A stand-in for Unity's engine: scene loading, the input field and the event system that src/ calls.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The scene is changed at the end of the frame.</summary>
		public static void LoadScene(string sceneName) {
			Host.load = sceneName;
		}
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem {
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject;

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) {
			currentSelectedGameObject = selected;
		}
	}

	public class BaseEventData {
	}

	public class PointerEventData : BaseEventData {
		public PointerEventData(EventSystem eventSystem) {
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.EventSystems;

	/// <summary>The host types by setting the selected field's text.</summary>
	public class InputField : MonoBehaviour {
		public string text = "";
		internal int caretPosition;

		public bool isFocused => EventSystem.current.currentSelectedGameObject == gameObject;

		public void Select() {
			EventSystem.current.SetSelectedGameObject(gameObject, null);
		}

		public void MoveTextStart(bool shift) {
			caretPosition = 0;
		}

		public void OnPointerClick(PointerEventData eventData) {
			Select();
		}
	}
}

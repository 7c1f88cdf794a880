// Stand-in engine, UI part of the host's handle (not Unity's code): a click on a Button, delivered as the EventSystem
// would deliver it.
using System;

namespace UnityEngine
{
    public static partial class StandIn
    {
        /// <summary>Clicks the Button on buttonObject: its onClick runs only when an enabled EventSystem exists and the
        /// Button is enabled, interactable and active in the hierarchy. A listener's exception is logged, as the
        /// EventSystem does. Returns whether the click was delivered.</summary>
        public static bool Click(GameObject buttonObject)
        {
            if (buttonObject == null) return false;
            UI.Button button = buttonObject.GetComponent<UI.Button>();
            if (button == null || !button.isActiveAndEnabled || !button.interactable) return false;
            if (EventSystems.EventSystem.current == null) return false;
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            return true;
        }
    }
}

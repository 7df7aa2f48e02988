// Stand-in for UnityEngine.EventSystems (EventSystem, event data, handler interfaces, a standalone input module);
// not the Unity engine.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public enum MoveDirection { Left, Up, Right, Down, None }

    public abstract class AbstractEventData
    {
        /// <summary>
        /// Use is empty here; Unity's Use marks the event data as used, which its used property
        /// then reports.
        /// </summary>
        public virtual void Use() { }
    }

    public class BaseEventData : AbstractEventData
    {
        /// <summary>
        /// The event system argument is dropped here; Unity's BaseEventData keeps it to reach the
        /// current input module and selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 moveVector { get; set; }
        public MoveDirection moveDir { get; set; }
    }

    public static class ExecuteEvents
    {
        // Calls `f` on every enabled component of `target` that implements T; returns whether any did.
        public static bool Execute<T>(GameObject target, BaseEventData data, System.Action<T, BaseEventData> f) where T : IEventSystemHandler
        {
            if (target == null) return false;
            bool any = false;
            foreach (var c in target.GetComponents<Component>())
            {
                if (!(c is T h)) continue;
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                // A handler that throws stops the loop and the exception reaches the caller here;
                // Unity's Execute catches the exception for each handler and logs it with
                // Debug.LogException.
                f(h, data); any = true;
            }
            return any;
        }
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();
        public static EventSystem current
        {
            get { m_EventSystems.RemoveAll(e => e == null); return m_EventSystems.Count > 0 ? m_EventSystems[0] : null; }
        }

        GameObject m_CurrentSelected;
        bool m_SelectionGuard;
        public bool sendNavigationEvents = true;
        public GameObject currentSelectedGameObject => m_CurrentSelected;
        public bool alreadySelecting => m_SelectionGuard;

        protected override void OnEnable() { base.OnEnable(); m_EventSystems.Add(this); }
        protected override void OnDisable() { m_EventSystems.Remove(this); base.OnDisable(); }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        // Deselects the old object (IDeselectHandler), then selects the new one (ISelectHandler), as Unity does.
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard) { Debug.LogError("Attempting to select " + selected + " while already selecting an object."); return; }
            m_SelectionGuard = true;
            if (selected == m_CurrentSelected) { m_SelectionGuard = false; return; }
            ExecuteEvents.Execute<IDeselectHandler>(m_CurrentSelected, pointer, (h, d) => h.OnDeselect(d));
            m_CurrentSelected = selected;
            ExecuteEvents.Execute<ISelectHandler>(m_CurrentSelected, pointer, (h, d) => h.OnSelect(d));
            m_SelectionGuard = false;
        }


        protected virtual void Update()
        {
            if (current != this) return;
            var module = GetComponent<BaseInputModule>();
            if (module == null || !module.isActiveAndEnabled) return;
            module.Process();
        }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        protected EventSystem eventSystem => GetComponent<EventSystem>();
        public abstract void Process();
    }

    // The Submit button and the Horizontal/Vertical axes go to the selected object, as the standalone module does.
    public class StandaloneInputModule : BaseInputModule
    {
        public string horizontalAxis = "Horizontal", verticalAxis = "Vertical", submitButton = "Submit";
        Vector2 _lastMove;

        /// <summary>
        /// This sends one move per push of the axes and never repeats while the axes are held, and
        /// it skips pointer and Cancel input; Unity's module repeats held moves after repeatDelay
        /// and processes mouse, touch and Cancel.
        /// </summary>
        public override void Process()
        {
            var es = eventSystem;
            if (es == null || !es.sendNavigationEvents) { _lastMove = Vector2.zero; return; }
            var sel = es.currentSelectedGameObject;
            var move = new Vector2(Input.GetAxis(horizontalAxis), Input.GetAxis(verticalAxis));
            bool wasIdle = _lastMove.sqrMagnitude < 0.25f;
            _lastMove = move;
            if (sel != null && wasIdle && move.sqrMagnitude >= 0.25f)
            {
                var ev = new AxisEventData(es) { moveVector = move };
                ev.moveDir = Mathf.Abs(move.x) > Mathf.Abs(move.y) ? (move.x > 0 ? MoveDirection.Right : MoveDirection.Left)
                    : (move.y > 0 ? MoveDirection.Up : MoveDirection.Down);
                ExecuteEvents.Execute<IMoveHandler>(sel, ev, (h, d) => h.OnMove((AxisEventData)d));
            }
            sel = es.currentSelectedGameObject;
            if (sel == null) return;
            if (Input.GetButtonDown(submitButton))
                ExecuteEvents.Execute<ISubmitHandler>(sel, new BaseEventData(es), (h, d) => h.OnSubmit(d));
        }
    }
}

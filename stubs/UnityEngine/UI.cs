// Stand-in for the game engine's UI, event-system and UnityEvent API (not the engine itself):
// plain state, nothing is drawn. Pointer events reach handlers through ExecuteEvents.Execute.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { public Color color = Color.white; }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic { public string text = ""; }
    public class Image : MaskableGraphic { public Sprite sprite; }
    public class RawImage : MaskableGraphic { public Texture texture; }

    public class Selectable : MonoBehaviour { public bool interactable = true; }
    public class Button : Selectable { }

    public class Slider : Selectable
    {
        float m_MaxValue = 1, m_Value;
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }
        /// <summary>
        /// The lower bound is always 0 here; Unity's Slider clamps to a settable minValue and can
        /// also round to whole numbers.
        /// </summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, 0, m_MaxValue); } }
    }

    public class ScrollRect : MonoBehaviour { public Vector2 normalizedPosition; }
    public class CanvasScaler : MonoBehaviour { }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public bool IsActive() { return isActiveAndEnabled; }
        public abstract void ModifyMesh(VertexHelper vh);
        // As the engine: the mesh goes through a VertexHelper and back.
        public virtual void ModifyMesh(Mesh mesh)
        {
            var vh = new VertexHelper(mesh);
            ModifyMesh(vh);
            vh.FillMesh(mesh);
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public static UIVertex simpleVert = new UIVertex { color = new Color32(255, 255, 255, 255) };
    }

    // Vertices and a triangle index list, as a graphic's mesh is built.
    public class VertexHelper
    {
        List<UIVertex> verts = new List<UIVertex>();
        List<int> indices = new List<int>();

        public VertexHelper() { }
        public VertexHelper(Mesh m)
        {
            for (int i = 0; i < m.vertices.Length; i++)
                AddVert(new UIVertex { position = m.vertices[i], color = i < m.colors.Length ? (Color32)m.colors[i] : UIVertex.simpleVert.color });
            indices.AddRange(m.triangles);
        }
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) { verts.Add(v); }
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.AddRange(new[] { idx0, idx1, idx2 }); }
        // One vertex per index: the triangle list.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(verts[i]);
        }
        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            foreach (var v in stream) { indices.Add(verts.Count); verts.Add(v); }
        }
        public void FillMesh(Mesh mesh)
        {
            mesh.vertices = verts.ConvertAll(v => v.position).ToArray();
            mesh.colors = verts.ConvertAll(v => (Color)v.color).ToArray();
            mesh.triangles = indices.ToArray();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData { }
    // Host call shape: new PointerEventData { position = …, delta = … }.
    public class PointerEventData : BaseEventData
    {
        public Vector2 position, delta;
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag((PointerEventData)d);

        // Calls the functor on every component of the target implementing T (a behaviour only when
        // active and enabled); as the engine, a handler's exception is logged, not thrown.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            var handlers = new List<T>();
            foreach (var c in target.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) handlers.Add(h);
            foreach (var h in handlers)
            {
                try { functor(h, eventData); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handlers.Count > 0;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        // Runtime listeners are not copied by Instantiate, as in the engine.
        [NonSerialized] List<UnityAction> calls;
        List<UnityAction> Calls { get { return calls ?? (calls = new List<UnityAction>()); } }
        public void AddListener(UnityAction call) { Calls.Add(call); }
        /// <summary>
        /// Only listeners added through AddListener run; Unity's UnityEvent also calls persistent
        /// listeners set up in the editor, which this stub does not have.
        /// </summary>
        public void Invoke() { foreach (var c in Calls.ToArray()) c(); }
    }
}

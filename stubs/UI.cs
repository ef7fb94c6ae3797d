// Stand-in for Unity's uGUI (UnityEngine.UI) and its event system (UnityEngine.EventSystems): plain state, clicks come from Engine.Click.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseRaycaster : UIBehaviour { }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public GameObject pointerPress { get; set; }
    }
    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public virtual void SetNativeSize() { }
    }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        Sprite m_Override;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => m_Override != null ? m_Override : sprite; set => m_Override = value; }
        /// <summary>
        /// Leaves the size untouched, whereas Unity's sets the RectTransform to the sprite's pixel
        /// size.
        /// </summary>
        public override void SetNativeSize() { }
    }
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }
    public class Selectable : UIBehaviour { }
    public class Slider : Selectable
    {
        float m_Value;
        /// <summary>
        /// Clamped to 0 to 1, with no min, max or whole-number settings; Unity clamps to its own
        /// min and max.
        /// </summary>
        public float value { get => m_Value; set { m_Value = Mathf.Clamp01(value); } }
    }
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public float horizontalNormalizedPosition { get; set; }
    }
    public abstract class LayoutGroup : UIBehaviour { }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GraphicRaycaster : BaseRaycaster { }
}

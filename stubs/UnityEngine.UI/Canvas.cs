// Stand-in for UnityEngine's Canvas and CanvasGroup (UI roots; nothing is drawn).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}

// Stand-in for the Unity engine, not the engine itself: the UI controls that the scripts of src/
// read and set, holding their values with no drawing.
namespace UnityEngine.UI
{
    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

// DragLevel.cs names this namespace and uses nothing in it.
namespace UnityEngine.SocialPlatforms.Impl
{
}

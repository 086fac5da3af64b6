/*
 * A single method receives a float value, for example from an animation.
 */
namespace WWR.UI.Components
{
    public interface IValueAnimationTarget
    {
        void SetValue(float value);
    }
}

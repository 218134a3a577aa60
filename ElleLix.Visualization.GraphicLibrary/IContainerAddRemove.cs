/*
 * Contract with two parameterless calls, AddBehavior and RemoveBehavior, both returning nothing.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    public interface IContainerAddRemove
    {
        void AddBehavior();
        void RemoveBehavior();
    }
}

/*
 * Contract each plug-in implements: a display name and an action to run.
 */
namespace Synthetic.MicroApps.Framework
{
    public interface IMAFramework
    {
        string Name { get; }

        void Action();
    }
}

/*
 * Declares resolving instances by type and binding T1 to implementation T2.
 */
namespace CyraVex.Contracts.Core.DI
{
    public interface IContainer
    {
        T GetInstance<T>();
        void Set<T1, T2>(T2 instance) where T2 : T1;
        void Set<T1, T2>() where T2 : T1;
    }
}

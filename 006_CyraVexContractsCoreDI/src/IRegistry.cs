/*
 * Declares the For entry point that starts a fluent type registration.
 */
namespace CyraVex.Contracts.Core.DI
{
    public interface IRegistry
    {
        IRegistryConstraint<TType> For<TType>() where TType : class;
    }
}

/*
 * Declares loading Registry objects, resolving by type, and fluent registration through For.
 */
using System.Collections.Generic;

namespace CyraVex.Contracts.Core.DI
{
    public interface IMainRegistry
    {
        void Load(IEnumerable<Registry> registries);

        T Get<T>();

        IRegistryConstraint<T> For<T>() where T : class;
    }
}

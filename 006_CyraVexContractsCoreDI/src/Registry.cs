/*
 * Collects registration constraints into three lists, which are filled by the Add, Use and
 * UseIfNone calls on each constraint that For returns.
 */
using System.Collections.Generic;

namespace CyraVex.Contracts.Core.DI
{
    public class Registry : IRegistry
    {
        public Registry()
        {
            AddConstraints = new List<RegistryConstraintBase>();
            UseConstraints = new List<RegistryConstraintBase>();
            UseIfNoneConstraints = new List<RegistryConstraintBase>();
        }

        public List<RegistryConstraintBase> AddConstraints { get; }

        public List<RegistryConstraintBase> UseConstraints { get; }

        public List<RegistryConstraintBase> UseIfNoneConstraints { get; }

        /// <summary>
        /// Returns a fresh constraint on every call; nothing is recorded until a terminal call on
        /// it adds it to a list.
        /// </summary>
        public IRegistryConstraint<T> For<T>() where T : class
        {
            return new RegistryConstraint<T>(this);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace CyraVex.Contracts.Core.DI
{
    /// <summary>
    /// Resolves contracts from the loaded registries and from its own For and Set calls, in the order
    /// they came. Among Use mappings of one contract the last wins; UseIfNone mappings count only when
    /// no Use maps the contract. Add mappings are resolved together as IEnumerable of the contract.
    /// </summary>
    public class Container : IMainRegistry, IContainer
    {
        private readonly List<Registry> _registries = new List<Registry>();
        private readonly Dictionary<RegistryConstraintBase, object> _singletons = new Dictionary<RegistryConstraintBase, object>();

        public void Load(IEnumerable<Registry> registries) => _registries.AddRange(registries);

        public T Get<T>() => GetInstance<T>();

        public T GetInstance<T>() => (T)Resolve(typeof(T));

        public IRegistryConstraint<T> For<T>() where T : class => Own().For<T>();

        public void Set<T1, T2>(T2 instance) where T2 : T1 => new SetConstraint(Own(), typeof(T1), typeof(T2), instance);

        public void Set<T1, T2>() where T2 : T1 => new SetConstraint(Own(), typeof(T1), typeof(T2), null);

        /// <summary>
        /// A registry of its own for each call keeps the calls in order with the loaded registries.
        /// </summary>
        private Registry Own()
        {
            var registry = new Registry();
            _registries.Add(registry);
            return registry;
        }

        private RegistryConstraintBase Find(Type contract) =>
            _registries.SelectMany(r => r.UseConstraints).LastOrDefault(c => c.FromType == contract)
            ?? _registries.SelectMany(r => r.UseIfNoneConstraints).LastOrDefault(c => c.FromType == contract);

        private IEnumerable<RegistryConstraintBase> Added(Type contract) =>
            contract.IsGenericType && contract.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? _registries.SelectMany(r => r.AddConstraints).Where(c => c.FromType == contract.GetGenericArguments()[0])
                : Enumerable.Empty<RegistryConstraintBase>();

        private bool CanResolve(Type contract) => Find(contract) != null || Added(contract).Any();

        private object Resolve(Type contract)
        {
            var constraint = Find(contract);
            if (constraint != null)
                return Create(constraint);
            var added = Added(contract).Select(Create).ToArray();
            if (added.Length == 0)
                throw new InvalidOperationException($"Nothing is registered for {contract.FullName}.");
            var items = Array.CreateInstance(contract.GetGenericArguments()[0], added.Length);
            Array.Copy(added, items, added.Length);
            return items;
        }

        private object Create(RegistryConstraintBase constraint)
        {
            if (constraint.Instance != null)
                return constraint.Instance;
            if (constraint.LiveCycle == LiveCycle.Singleton && _singletons.TryGetValue(constraint, out var single))
                return single;
            var made = constraint.InstanceFunction != null ? constraint.InstanceFunction(this) : Construct(constraint.ToType);
            if (constraint.LiveCycle == LiveCycle.Singleton)
                _singletons[constraint] = made;
            return made;
        }

        /// <summary>
        /// Takes the public constructor with the most parameters that can all be resolved; when there
        /// is none, resolving the longest one names the contract that is missing.
        /// </summary>
        private object Construct(Type type)
        {
            var constructors = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).ToArray();
            var constructor = constructors.FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType)))
                ?? constructors.FirstOrDefault()
                ?? throw new InvalidOperationException($"{type.FullName} has no public constructor.");
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }

        private class SetConstraint : RegistryConstraintBase
        {
            public SetConstraint(Registry registry, Type fromType, Type toType, object instance) : base(registry)
            {
                FromType = fromType;
                ToType = toType;
                Instance = instance;
                registry.UseConstraints.Add(this);
            }
        }
    }
}

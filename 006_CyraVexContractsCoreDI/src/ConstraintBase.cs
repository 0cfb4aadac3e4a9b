/*
 * Builds type registrations through a fluent chain. Registry.For<T> creates a
 * RegistryConstraint<T> that records T as FromType, and an optional Singleton call marks its life
 * cycle. A terminal Add, Use or UseIfNone call then sets ToType, and optionally a factory or a
 * ready instance, and appends the same object to the matching Registry list. The recorded values
 * are stored here; nothing in this code resolves them.
 */
using System;

namespace CyraVex.Contracts.Core.DI
{
    public enum LiveCycle
    {
        DontCare,
        Singleton
    }

    /// <summary>
    /// Keeps the registration data outside the generic type, so Registry lists can hold constraints
    /// for any T.
    /// </summary>
    public class RegistryConstraintBase
    {
        protected readonly Registry Registry;

        public RegistryConstraintBase(Registry r)
        {
            Registry = r;
            InstanceFunction = null;
            Instance = null;
            LiveCycle = LiveCycle.DontCare;
        }

        /// <summary>
        /// Set only by the factory overloads. A Func&lt;IContainer, TType&gt; fits here because
        /// Func is covariant in its result and TType is a reference type.
        /// </summary>
        public Func<IContainer, object> InstanceFunction { get; protected set; }

        public object Instance { get; protected set; }

        public LiveCycle LiveCycle { get; protected set; }

        public Type FromType { get; protected set; }

        public Type ToType { get; protected set; }
    }

    public interface IRegistryConstraintUse<T> where T : class
    {
        void Use<TType>() where TType : class, T;
        void Use<TType>(Func<IContainer, TType> func) where TType : class, T;
        void Use<TType>(TType singleton) where TType : class, T;
        void UseIfNone<TType>() where TType : class, T;
        void UseIfNone<TType>(Func<IContainer, TType> func) where TType : class, T;
        void UseIfNone<TType>(TType singleton) where TType : class, T;
    }

    public interface IRegistryConstraint<T> : IRegistryConstraintUse<T> where T : class
    {
        IRegistryConstraintUse<T> Singleton();
        void Add<TType>() where TType : T;
    }

    public class RegistryConstraint<T> : RegistryConstraintBase, IRegistryConstraint<T>, IRegistryConstraintUse<T>
        where T : class
    {
        public RegistryConstraint(Registry r) : base(r)
        {
            FromType = typeof(T);
        }

        public void Add<TType>() where TType : T
        {
            ToType = typeof(TType);
            Registry.AddConstraints.Add(this);
        }

        /// <summary>
        /// Returns the same object typed as IRegistryConstraintUse, so the chain must end in Use or
        /// UseIfNone, not Add.
        /// </summary>
        public IRegistryConstraintUse<T> Singleton()
        {
            LiveCycle = LiveCycle.Singleton;
            return this;
        }

        public void Use<TType>() where TType : class, T
        {
            // A second terminal call on the same object overwrites ToType and adds the object to a
            // list again, so both list entries see the latest values.
            ToType = typeof(TType);
            Registry.UseConstraints.Add(this);
        }

        public void Use<TType>(Func<IContainer, TType> func) where TType : class, T
        {
            ToType = typeof(TType);
            InstanceFunction = func;
            Registry.UseConstraints.Add(this);
        }

        public void Use<TType>(TType singleton) where TType : class, T
        {
            ToType = typeof(TType);
            Instance = singleton;
            Registry.UseConstraints.Add(this);
        }

        public void UseIfNone<TType>() where TType : class, T
        {
            ToType = typeof(TType);
            Registry.UseIfNoneConstraints.Add(this);
        }

        public void UseIfNone<TType>(Func<IContainer, TType> func) where TType : class, T
        {
            ToType = typeof(TType);
            InstanceFunction = func;
            Registry.UseIfNoneConstraints.Add(this);
        }

        public void UseIfNone<TType>(TType singleton) where TType : class, T
        {
            ToType = typeof(TType);
            Instance = singleton;
            Registry.UseIfNoneConstraints.Add(this);
        }
    }
}

// Stand-in for Zenject's inject attributes and MonoInstaller.
using System;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Only Optional is carried here; Zenject's attribute also takes Id and Source.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Parameter)]
    public class InjectAttribute : Attribute { public bool Optional { get; set; } }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter)]
    public class InjectOptionalAttribute : InjectAttribute { public InjectOptionalAttribute() { Optional = true; } }

    public interface IInstaller { void InstallBindings(); }

    public abstract class MonoInstaller : MonoBehaviour, IInstaller
    {
        public DiContainer Container { get; set; }
        public virtual void InstallBindings() { }
    }
}

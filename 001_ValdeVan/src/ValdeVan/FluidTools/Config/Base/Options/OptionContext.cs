using System;
using System.ComponentModel;

namespace ValdeVan.FluidTools.Config.Base.Options
{
    /// <summary>
    /// Container for ITypeDescriptorContext to enable conversion of string's to T without creating a new instance of T for each conversion
    /// </summary>
    /// <typeparam name="T">The type to encapsulate</typeparam>
    public class OptionContext<T> : ITypeDescriptorContext
    {
        public OptionContext(T typeRef)
        {
            Instance = typeRef;
        }

        public IContainer Container { get; private set; }

        public object Instance { get; private set; }

        public void OnComponentChanged(){ }

        public bool OnComponentChanging(){ return true; }

        public PropertyDescriptor PropertyDescriptor { get; private set; }

        public object GetService(Type serviceType)
        {
            return null;
        }
    }
}

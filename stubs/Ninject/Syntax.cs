// Substituto pequeno do Ninject (Ninject.Syntax): o que se pode pedir a um kernel e como se liga um tipo.
using System;
using Ninject.Parameters;

namespace Ninject.Syntax
{
    public interface IResolutionRoot
    {
        object Get(Type service, params IParameter[] parameters);
    }

    public interface IBindingToSyntax<T>
    {
        IBindingInSyntax<T> To<TImplementation>() where TImplementation : T;

        IBindingInSyntax<T> ToConstant<TImplementation>(TImplementation value) where TImplementation : T;
    }

    public interface IBindingInSyntax<T>
    {
        void InSingletonScope();
    }
}

// Substituto pequeno do Ninject, escrito a partir dos seus chamadores no produto: um kernel que
// guarda ligações (Bind<T>().To<TImpl>(), ToConstant, InSingletonScope) e resolve pelo
// construtor (Get<T>()), ligando a si mesma cada classe concreta que ninguém ligou, como o
// produto espera ao pedir os seus serviços ao kernel.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ninject.Parameters;
using Ninject.Syntax;

namespace Ninject
{
    public interface IKernel : IResolutionRoot, IDisposable
    {
        IBindingToSyntax<T> Bind<T>();
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message)
        {
        }
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, Ligacao> _ligacoes = new Dictionary<Type, Ligacao>();
        private readonly HashSet<Type> _emConstrucao = new HashSet<Type>();

        public StandardKernel()
        {
            _ligacoes[typeof(IKernel)] = new Ligacao { Fabrica = (k, p) => this };
            _ligacoes[typeof(IResolutionRoot)] = _ligacoes[typeof(IKernel)];
        }

        public IBindingToSyntax<T> Bind<T>()
        {
            var ligacao = new Ligacao();
            lock (_ligacoes)
            {
                // A second Bind<T>() replaces the earlier binding for T in this stub; Ninject
                // keeps both bindings, and Get<T>() then throws ActivationException because more
                // than one binding matches.
                _ligacoes[typeof(T)] = ligacao;
            }
            return new LigacaoSyntax<T>(ligacao);
        }

        public object Get(Type service, params IParameter[] parameters)
        {
            Ligacao ligacao;
            lock (_ligacoes)
            {
                _ligacoes.TryGetValue(service, out ligacao);
            }
            if (ligacao == null)
            {
                if (!PodeCriar(service))
                    throw new ActivationException($"Nenhuma ligação para {service.FullName}: ligue-a com Bind<{service.Name}>().");
                return Criar(service, parameters);
            }
            if (!ligacao.Unica)
                return ligacao.Fabrica(this, parameters);
            lock (ligacao)
            {
                return ligacao.Instancia ?? (ligacao.Instancia = ligacao.Fabrica(this, parameters));
            }
        }

        public void Dispose()
        {
            lock (_ligacoes)
            {
                foreach (var instancia in _ligacoes.Values.Select(l => l.Instancia).OfType<IDisposable>().Distinct().Where(i => i != this))
                    instancia.Dispose();
                _ligacoes.Clear();
            }
        }

        /// <summary>
        /// Arrays are never built here, so a T[] constructor parameter with no binding of its own
        /// makes that constructor unusable; Ninject fills T[], IEnumerable&lt;T&gt; and
        /// List&lt;T&gt; parameters with every binding of T.
        /// </summary>
        private static bool PodeCriar(Type tipo) =>
            tipo.IsClass && !tipo.IsAbstract && !tipo.ContainsGenericParameters && tipo != typeof(string) && !tipo.IsArray;

        private bool PodeResolver(ParameterInfo parametro, IParameter[] parameters)
        {
            if (parameters.Any(p => p.Name == parametro.Name) || parametro.HasDefaultValue)
                return true;
            lock (_ligacoes)
            {
                if (_ligacoes.ContainsKey(parametro.ParameterType))
                    return true;
            }
            return PodeCriar(parametro.ParameterType) && !_emConstrucao.Contains(parametro.ParameterType);
        }

        internal object Criar(Type tipo, IParameter[] parameters)
        {
            lock (_emConstrucao)
            {
                if (!_emConstrucao.Add(tipo))
                    throw new ActivationException($"{tipo.FullName} depende de si mesmo pelo construtor.");
                try
                {
                    var construtor = tipo.GetConstructors()
                        .OrderByDescending(c => c.GetParameters().Length)
                        .FirstOrDefault(c => c.GetParameters().All(p => PodeResolver(p, parameters)));
                    if (construtor == null)
                        throw new ActivationException($"{tipo.FullName} não tem construtor público que o kernel saiba chamar.");
                    var argumentos = construtor.GetParameters().Select(p =>
                    {
                        var dado = parameters.FirstOrDefault(a => a.Name == p.Name);
                        if (dado != null)
                            return dado.GetValue();
                        bool ligado;
                        lock (_ligacoes)
                        {
                            ligado = _ligacoes.ContainsKey(p.ParameterType);
                        }
                        return ligado || PodeCriar(p.ParameterType) ? Get(p.ParameterType) : p.DefaultValue;
                    }).ToArray();
                    return construtor.Invoke(argumentos);
                }
                finally
                {
                    _emConstrucao.Remove(tipo);
                }
            }
        }

        internal sealed class Ligacao
        {
            public Func<StandardKernel, IParameter[], object> Fabrica;
            public bool Unica;
            public object Instancia;
        }

        private sealed class LigacaoSyntax<T> : IBindingToSyntax<T>, IBindingInSyntax<T>
        {
            private readonly Ligacao _ligacao;

            public LigacaoSyntax(Ligacao ligacao)
            {
                _ligacao = ligacao;
                _ligacao.Fabrica = (k, p) => k.Criar(typeof(T), p);
            }

            public IBindingInSyntax<T> To<TImplementation>() where TImplementation : T
            {
                _ligacao.Fabrica = (k, p) => k.Criar(typeof(TImplementation), p);
                return this;
            }

            public IBindingInSyntax<T> ToConstant<TImplementation>(TImplementation value) where TImplementation : T
            {
                _ligacao.Fabrica = (k, p) => value;
                return this;
            }

            public void InSingletonScope() => _ligacao.Unica = true;
        }
    }

    public static class ResolutionExtensions
    {
        public static T Get<T>(this IResolutionRoot root, params IParameter[] parameters) => (T)root.Get(typeof(T), parameters);
    }
}

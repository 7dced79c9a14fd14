using System;

namespace TaxOne.Tipos
{
    /// <summary>A instância única de uma classe de construtor privado, criada no primeiro uso.</summary>
    public static class Singleton<T> where T : class
    {
        private static readonly Lazy<T> _instancia = new Lazy<T>(() => (T)Activator.CreateInstance(typeof(T), true));

        public static T Instance => _instancia.Value;
    }
}

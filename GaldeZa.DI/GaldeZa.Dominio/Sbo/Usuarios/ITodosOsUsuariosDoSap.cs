using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI.B1.Users;

namespace GaldeZa.Dominio.Sbo.Usuarios
{
    /// <summary>Os usuários da empresa do SAP Business One (OUSR).</summary>
    public interface ITodosOsUsuariosDoSap
    {
        IReadOnlyCollection<User> ObterTodos(IEmpresaDoSap empresa);
    }
}
